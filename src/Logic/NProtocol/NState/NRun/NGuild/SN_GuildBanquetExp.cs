/*
 * After a successful ack, reads a guild experience amount and passes it to the banquet-experience
 * event. Stored guild state is not changed, and a failed ack raises nothing.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_GuildBanquetExp : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_GuildBanquetExp; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag &= reader.Read(out System.Int32 guildExp);
                Swift.Infra.Trace.Assert(true == parseFlag);

                Logic.NEvent.Static.GameGuild.OnBanquetExp(guildExp);
            }
        }
    }
}
