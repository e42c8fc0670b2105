/*
 * Reports a purchase answer. The cash value is read after the ack even when the ack failed, and
 * the ack's success is passed on as the waiting flag.
 */
namespace Logic.NProtocol.NState.NRun.NPurchase
{
    public class QA_Purchase : IPacket
    {
        #region Constructors
        public QA_Purchase() { }
        public uint Code { get { return (uint)NCode.Game.Purchase.QA_Purchase; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                long cash = -1;
                bool waiting = ack.Success;
                reader.Read(out cash);
                Logic.NEvent.Static.Purchase.OnPurchase(cash, waiting);
            }

        }
        #endregion
    }
}
