/*
 * Handles the state of a player with no guild. It reads the pending joining guild number, clears
 * the current guild and marks guild loading complete. It then stores that number and raises the
 * empty event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_Empty : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_Empty; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag &= reader.Read(out System.UInt64 joiningGuildNo);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.Static.Entity.User.Property.Guilder.Guild = null;
            Logic.Static.Entity.User.Property.Guilder.LoadComplete = true;
            Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo = joiningGuildNo;

            Logic.NEvent.Static.GameGuild.OnEmpty();
        }
    }
}
