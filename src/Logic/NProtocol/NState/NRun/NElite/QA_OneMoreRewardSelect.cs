/*
 * Consumes the acknowledgement for a one-more-reward selection. The ack is built and disposed, but
 * neither outcome reads further data or raises an event.
 */
#region

using Logic.NEvent;
using Logic.NPerform.NGame.NWorld;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NElite
{
    internal class QA_OneMoreRewardSelect : IPacket
    {
        public QA_OneMoreRewardSelect()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Elite.QA_OneMoreRewardSelect; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                    return;
            }
        }
    }
}
