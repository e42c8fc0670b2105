/*
 * Adds an attendance record pushed by the server. It reads a character number, guildNo, join time
 * and reward flag, builds an attendance entry and copies the view data of the matching guilder
 * when one exists. The entry is inserted into the attendance tree keyed by guildNo. The
 * add-attendance event follows, and a system message appears when the entry belongs to the local
 * player.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_GuildAttendance : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_GuildAttendance; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 charNo);
            parseFlag = reader.Read(out System.UInt64 guildNo);
            parseFlag = reader.Read(out System.DateTime joinDateTime);
            parseFlag = reader.Read(out bool getReward);
            Swift.Infra.Trace.Assert(true == parseFlag);

            var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            var attendacneGuilder = new Logic.NFeature.Guild.AttendacneGuilder(guildNo, charNo, joinDateTime, getReward);

            // A character number with no guilder leaves the new entry's viewData unset.
            var guilder = default(Logic.NFeature.Guild.Guilder);
            guild.GuilderTree.TryGetValue(charNo, out guilder);
            if (guilder != null)
            {
                attendacneGuilder.viewData = guilder.viewData;
            }

            guild.AttendacneGuilderTree.Add(guildNo, attendacneGuilder);

            Logic.NEvent.Static.GameGuild.OnAddAttendance(attendacneGuilder);

            // The message is shown after the event, so listeners have already seen the new entry.
            if (charNo == Logic.Static.Entity.User.Property.Player.CharNo)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildAttendance_CheckAttendance");
            }
        }
    }
}
