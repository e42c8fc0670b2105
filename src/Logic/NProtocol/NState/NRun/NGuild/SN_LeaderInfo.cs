/*
 * Reads a guild number, a character number and that character's nickname, and passes them to the
 * leader-info event without storing them.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_LeaderInfo : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_LeaderInfo; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 _guildNo);
            parseFlag = reader.Read(out System.UInt64 _charNo);
            parseFlag = reader.Read(out System.String _charNick);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.NEvent.Static.GameGuild.OnLeaderInfo(_guildNo, _charNo, _charNick);
        }
    }
}
