/*
 * Reads a notice index and removes that entry from the current guild's notice tree. It then raises
 * the delete event with the same index so listeners can drop the matching entry.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_DeleteNotice : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_DeleteNotice; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag &= reader.Read(out System.Int64 index);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            guild.NoticeTree.Remove(index);

            Logic.NEvent.Static.GameGuild.OnDeleteNotice(index);
        }
    }
}
