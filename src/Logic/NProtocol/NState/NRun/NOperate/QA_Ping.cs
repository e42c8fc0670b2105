/*
 * Handles the ping reply. It resets the session's ping counter, then on success reads the echoed
 * tick and reports half of the elapsed server ticks as the ping value.
 */
using Code = Logic.NProtocol.Code;
using NEvent = Logic.NEvent;
using NFeature = Logic.NFeature;
using Swift.Infra;
using Swift.Infra.Network;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_Ping]
    ///</summary>
    //  =============================================================================
    class QA_Ping : IPacket
    {
        //  =========================================================================
        public QA_Ping()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_Ping; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                // The reset happens before the success check, so any reply, failed or not, clears
                // the counter.
                Logic.Static.Entity.Session.PingCount = 0;

                if( false == ack.Success)
                    return;

                bool read;
                ulong propagation;
                read = reader.Read(out propagation);
                // A failed read ends the handler here without raising an event.
                if (false == read)
                    return;

                ulong pong = 0;

                // This guard keeps the unsigned subtraction from wrapping; if ServerTick is not
                // larger, pong stays 0. For example, ServerTick 1500 and propagation 1000 give
                // (1500 - 1000) / 2 = 250.
                if( Logic.Static.Entity.ServerTick > propagation )
                    pong = (Logic.Static.Entity.ServerTick - propagation) / 2;

                Logic.NEvent.Static.GameJoin.OnPing( pong );
            }
        }
        //  =========================================================================
    }
}
