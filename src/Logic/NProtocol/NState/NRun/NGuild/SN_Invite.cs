/*
 * Receives a guild invitation. It reads the inviting character's number, name and rank plus the
 * guild's number and name, and forwards all five to the invite event without touching stored guild
 * state.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_Invite : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_Invite; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 charNo);
            parseFlag = reader.Read(out System.String characterName);
            parseFlag = reader.Read(out System.Int32 rank);
            parseFlag = reader.Read(out System.UInt64 guildNo);
            parseFlag = reader.Read(out System.String guildName);
            Swift.Infra.Trace.Assert(true == parseFlag);

            //protocol inprocess...
            Logic.NEvent.Static.GameGuild.OnInvite(charNo, characterName, rank, guildNo, guildName);
        }
    }
}
