using Logic.NConfig;
using Logic.NConfig.NService.NInitTime;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    /// <summary>
    /// Serial quest tab holding its list and row items.
    /// </summary>
    public class Serial : MonoBehaviour
    {
        public CUIListNew UIList;

        private List<DutyListItem> uiTaskList = new List<DutyListItem>();
        public List<DutyListItem> UITaskList { get { return this.uiTaskList; } }

    }
}
