/*
 * After a successful ack, reads a buff id, a start flag, a time value and the current server
 * date-time. It forwards all four to the buff cooldown event and stores no guild state.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_GuildBuffCoolTime : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_GuildBuffCoolTime; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.Int32 buffId);
                parseFlag = reader.Read(out bool isStart);
                parseFlag = reader.Read(out System.Int32 time);
                parseFlag = reader.Read(out System.DateTime current);
                Swift.Infra.Trace.Assert(true == parseFlag);

                Logic.NEvent.Static.GameGuild.OnBuffCoolTime(buffId, isStart, time, current);
            }
        }
    }
}
