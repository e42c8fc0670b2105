/*
 * Handles the guild attendance check button. When the player is in a guild, it scans the guild's
 * attendance entries for one made by this character inside today's window from
 * Guild.AttendanceToday. If one exists it shows a system message, and otherwise it sends the
 * attendance request to the server. Without a guild nothing happens.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NGuildAttendance
{
    public class CheckAttendance : NBase.NObject.IHandler
    {
        public CheckAttendance()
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
            var alreadyCheck = false;

            var serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            DateTime from;
            DateTime to;
            // The window is half-open: from is included and to is excluded.
            NGameProcess.NField.NFunction.Guild.AttendanceToday(out from, out to);

            foreach (var pair in guild.AttendacneGuilderTree)
            {
                var attendanceGuilder = pair.Value;

                // Null entries in the tree are skipped instead of ending the scan.
                if (attendanceGuilder == null)
                {
                    continue;
                }

                if (attendanceGuilder.charNo != myCharNo)
                {
                    continue;
                }

                // Example: if the window ran from 06:00 today to 06:00 tomorrow, an entry at 06:00
                // today would count and one at exactly 06:00 tomorrow would not.
                if (attendanceGuilder.attendanceTime < from || attendanceGuilder.attendanceTime >= to)
                {
                    continue;
                }

                // One matching entry is enough, so the scan stops here.
                alreadyCheck = true;
                break;
            }

            if (alreadyCheck)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildAttendance_NotAttendance");
                return;
            }

            Logic.NPerform.NGame.NGuild.QA_Attendance.Send();
        }    
    }
}
