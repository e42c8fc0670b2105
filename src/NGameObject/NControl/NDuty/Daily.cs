/*
 * Daily duty tab. It keeps the row list that duty code fills and, each frame, prints the time left
 * until the next daily duty reset.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NConfig;
using System;
using System.Collections.Generic;
using System.Text;
using Swift.Infra;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    public class Daily : MonoBehaviour
    {
        public CUIListNew UIList;

        public CUIText InitExireTime;

        private List<DutyListItem> uiTaskList = new List<DutyListItem>();
        public List<DutyListItem> UITaskList { get { return this.uiTaskList; } }

        void LateUpdate ()
        {
            // With no countdown text bound, LateUpdate does nothing.
            if (null == this.InitExireTime)
            {
                return;
            }

            DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Subtracting the seconds, minutes and hours takes server time back to midnight of the
            // current day, keeping only sub-second parts.
            DateTime dateMidnight = currentTime.AddSeconds(currentTime.Second * -1).AddMinutes(currentTime.Minute * -1).AddHours(currentTime.Hour * -1);

            var hourOffset = Logic.NConfig.Static.NService.InitTime.DailyDutyHour;

            // The reset is DailyDutyHour hours after the next midnight. For example, at 10:00 with
            // offset 5 the target is 05:00 the next day, so 19:00:00 is shown.
            var initTime = dateMidnight.AddDays(1).AddHours(hourOffset);
            TimeSpan timeSpan = initTime - currentTime;
            
            StringBuilder sb = new StringBuilder();
            // The bracketed hex prefix is an NGUI color tag applied to the time text.
            sb.AppendFormat("[666666]{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

            InitExireTime.SetText(sb.ToString());
        }
    }
}
