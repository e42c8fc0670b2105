/*
 * Guild attendance screen with yesterday and today counts, reward and attendance lists, and their
 * buttons. Every LateUpdate it asks Guild.AttendanceToday for today's window and writes the time
 * left until that window ends into ReaminTime.
 */
#region

using System;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using Swift.Infra.Clock;
using UIBase.NComponent;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
	using CUIListNew = UIBase.NComponent.CUIListNew;

    public class GuildAttendance : IControl
    {
        public CUIText YesterdayAttendanceCount;
        public CUIText TodayAttendanceCount;

        public CUIText ReaminTime;

        public CUIButton GetRewardButton;
        public CUIButton AttendanceButton;
        public CUIButton CloseButton;

        public CUIListNew RewardList;
        public CUIListNew AttendanceList;

        public GameObject EmptyAttendanceGuilder;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        public void LateUpdate()
        {
			DateTime startTime;
			DateTime endTime;
			NGameProcess.NField.NFunction.Guild.AttendanceToday( out startTime, out endTime );

            TimeSpan time = endTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();

            string temp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage
                ("UIGuildAttendance_RemainTime");

            // Only Hours and Minutes go into the text, so whole days are dropped: a gap of 1 day 3
            // h 10 min shows as 3 and 10.
            string str = string.Format(temp, time.Hours, time.Minutes);

            ReaminTime.SetText(str);
        }
    }
}
