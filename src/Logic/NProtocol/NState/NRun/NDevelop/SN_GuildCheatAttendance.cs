/*
 * Reads one bool and passes it to OnSetCheatGuildAttendance. Nothing is stored on the client
 * entities here.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_GuildCheatAttendance : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_GuildCheatAttendance; } }

        public void Execute(Reader reader)
        {
            bool enable;
            bool r = reader.Read(out enable);

            Logic.NEvent.Static.GameDevelop.OnSetCheatGuildAttendance(enable);
        }
	}
}
