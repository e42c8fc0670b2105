/*
 * Serial duty tab holding its list widget and row list; Reward scrolls this list when rewarding
 * all.
 */
using Logic.NConfig;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    public class Serial : MonoBehaviour
    {
        public CUIListNew UIList;

        private List<DutyListItem> uiTaskList = new List<DutyListItem>();
        public List<DutyListItem> UITaskList { get { return this.uiTaskList; } }

    }
}
