/*
 * Reads the name of the character who refused a guild invitation and passes it to the
 * invite-refused event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_InviteRefuse : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_InviteRefuse; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag &= reader.Read(out System.String characterName);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.NEvent.Static.GameGuild.OnInviteRefuse(characterName);
        }
    }
}
