using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_GuildCheatAttendance : IPacket
    {
        public uint Code { get { return 268632254u; } }

        public void Execute(Reader reader)
        {
            bool enable;
            // The read result is not checked; a failed read passes false.
            bool r = reader.Read(out enable);

            Logic.NEvent.Static.GameDevelop.OnSetCheatGuildAttendance(enable);
        }
	}
}
