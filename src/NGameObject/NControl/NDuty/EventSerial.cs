/*
 * Event serial duty tab with General, Cygnus and Achievement sub-tabs. OnChangeTab records the
 * chosen tab, switches the CUITab to its index, and shows the reset-time object only for
 * Achievement. LateUpdate fills the reset text each frame from a language format, with
 * DailyDutyHour as its argument.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NConfig;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    public class EventSerial : MonoBehaviour
    {
        public enum TabType
        {
            General,
            Cygnus,
            Achievement,
            /// <summary>
            /// Holds 3, the number of entries above it.
            /// </summary>
            __MAX__,
        }

        public CUITab Tab;
        public TabType tabType;

        public GameObject GeneralTab;
        public GameObject CygnusTab;
        public GameObject AchieveTab;
        public GameObject ExireTimeObject;

        public CUIListNew UIList;

        public CUIText InitExireTime;

        private List<DutyListItem> uiTaskList = new List<DutyListItem>();
        public List<DutyListItem> UITaskList { get { return this.uiTaskList; } }

        /// <summary>
        /// Caches the language format so it is looked up once rather than every frame.
        /// </summary>
        [HideInInspector]
        private string InitHourFormat = string.Empty;


        public void OnChangeTab (TabType tabType)
        {
            this.tabType = tabType;
            // The tab index is the enum's integer value, so General 0, Cygnus 1 and Achievement 2
            // must match the CUITab's tab order.
            this.Tab.Change((int)this.tabType);

            if (tabType == TabType.Achievement)
            {
                this.ExireTimeObject.SetActive(true);
            }
            else
            {
                this.ExireTimeObject.SetActive(false);
            }
        }

        void LateUpdate ()
        {
            if (null == this.InitExireTime)
            {
                return;
            }

            // An empty cache triggers the lookup, so a format that comes back empty is fetched
            // again on every frame.
            if (string.IsNullOrEmpty(this.InitHourFormat))
            {
                this.InitHourFormat = Language.Static.Instance.GetMessage("CombinedDuty_EventSerial_InitHourFormat");
            }

            string msg = string.Format(this.InitHourFormat, Logic.NConfig.Static.NService.InitTime.DailyDutyHour);
            InitExireTime.SetText(msg);
        }
    }
}
