/*
 * Reads a banquet notification with no ack: index, creation, join and end times, guide id, guide
 * text and maximum count. It stores these on the current guild and raises the create-banquet event
 * with the join time and guide data.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_BanquetCreate : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_BanquetCreate; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.Int64 index);
            parseFlag = reader.Read(out System.DateTime createDate);
            parseFlag = reader.Read(out System.DateTime joinDate);
            parseFlag = reader.Read(out System.DateTime endDate);
            parseFlag = reader.Read(out System.Int64 guideId);
            parseFlag = reader.Read(out System.String guideDesc);
            parseFlag = reader.Read(out System.Int32 maxCount);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.Static.Entity.User.Property.Guilder.Guild.SetBanquet(index, guideId, createDate, joinDate, endDate, guideDesc);
            Logic.Static.Entity.User.Property.Guilder.Guild.SetBanquetMaxCount(maxCount);

            // The signed guide id is cast to UInt64 for the event. In the default unchecked
            // context a negative id wraps, for example -1 becomes 18446744073709551615.
            Logic.NEvent.Static.GameGuild.OnCreateBanquet(joinDate, (System.UInt64)guideId, guideDesc);
        }
    }
}
