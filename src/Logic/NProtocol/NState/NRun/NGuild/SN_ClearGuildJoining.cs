/*
 * Reads no payload. It resets the pending joining guild number to 0 and raises the clear-joining
 * event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ClearGuildJoining : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ClearGuildJoining; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo = 0;

            Logic.NEvent.Static.GameGuild.OnClearGuildJoining();
        }
    }
}
