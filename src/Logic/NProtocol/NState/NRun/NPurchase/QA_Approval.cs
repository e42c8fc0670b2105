/*
 * Passes a purchase approval result to the purchase event. On success the cash amount and
 * signature are read from the packet. On failure the defaults of -1 and an empty string are sent
 * with the failure flag.
 */
namespace Logic.NProtocol.NState.NRun.NPurchase
{
    public class QA_Approval : IPacket
    {
        #region Constructors
        public QA_Approval() { }
        public uint Code { get { return (uint)NCode.Game.Purchase.QA_Approval; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                long cash = -1;
                string signature = System.String.Empty;
                bool vaild = ack.Success;
                if (vaild)
                {
                    reader.Read(out cash);
                    reader.Read(out signature);
                }
                Logic.NEvent.Static.Purchase.OnApproval(cash, signature, vaild);
            }
        }
        #endregion
    }
}
