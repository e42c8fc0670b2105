/*
 * Handles the guild attendance reward button. It looks for an attendance by this character made in
 * the hours just before the start of today's window, and sends a reward request for the first such
 * entry not yet rewarded. Separate system messages cover an empty attendance tree, no attendance
 * in that period, and every such attendance already rewarded. Without a guild nothing happens.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NGuildAttendance
{
    public class GetReward : NBase.NObject.IHandler
    {
        public GetReward()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            if (guild == null)
            {
                return;
            }

            var myCharNo = Logic.Static.Entity.User.Property.Player.CharNo;
            // 0 means no unrewarded entry has been found; the check after the loop relies on this.
            var attendanceNo = 0uL;

            DateTime from;
            DateTime to;
            var rewardWaitHour = 0;

            // A develop config flag shortens the look-back period from 24 hours to 1 hour.
            if (Logic.NConfig.Static.NLogic.Develop.IsCheatGuildAttendance)
            {
                rewardWaitHour = 1;
            }
            else
            {
                rewardWaitHour = 24;
            }

            NGameProcess.NField.NFunction.Guild.AttendanceToday(out from, out to);

            // An empty attendance tree gets its own message before any scan.
            if (guild.AttendacneGuilderTree.Count <= 0)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildAttendance_NotExistReward");
                return;
            }

            var alreadyAttendance = false;

            foreach (var pair in guild.AttendacneGuilderTree)
            {
                var attendanceGuilder = pair.Value;

                if (attendanceGuilder == null)
                {
                    continue;
                }

                if (attendanceGuilder.charNo != myCharNo)
                {
                    continue;
                }

                // Keeps only entries in the range from minus rewardWaitHour up to, but not
                // including, from. Example: with from at 05:00 and a 24-hour wait, 05:00 the
                // previous day through 04:59:59 qualifies, while 05:00 today or later is skipped.
                if (attendanceGuilder.attendanceTime >= from || attendanceGuilder.attendanceTime < from.AddHours(-rewardWaitHour))
                {
                    continue;
                }

                // Set before the reward check, so an entry that was already rewarded still counts
                // as attendance.
                alreadyAttendance = true;

                // Rewarded entries are passed over so the scan can still find an unrewarded one in
                // the same period.
                if (attendanceGuilder.isGetReward)
                {
                    continue;
                }

                attendanceNo = attendanceGuilder.attendanceNo;
                break;
            }

            if (!alreadyAttendance)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildAttendance_NotCheckAttendance");
                return;
            }

            // Attendance exists but no qualifying entry was left unrewarded; an entry whose own
            // attendanceNo is 0 also ends up here.
            if (attendanceNo == 0)
            {
                //이미 모두 받음처리됨
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildAttendance_GetRewardFail");
                return;
            }

            Logic.NPerform.NGame.NGuild.QA_GetAttendanceReward.Send(attendanceNo);
        }
    }
}
