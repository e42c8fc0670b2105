/*
 * Event daily duty tab. It holds its list, the association, ID and question buttons, the foreign
 * ID text, the association confirm object and the row list. Reward scrolls this list during
 * reward-all.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic;
using Logic.NConfig;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    public class EventDaily : MonoBehaviour
    {
        public CUIListNew UIList;

        public CUIButton ButtonAssociation;
        public CUIButton ButtonShowID;
        public CUIButton ButtonQuestion;
        public CUIText ForeinID;
        public GameObject AssociationConfirm;

        private List<DutyListItem> uiTaskList = new List<DutyListItem>();
        public List<DutyListItem> UITaskList { get { return this.uiTaskList; } }
    }
}
