/*
 * Handles the purchase-list reply. A failed ack reports an empty message, false and the ack's
 * error code through OnReadPurchase. A success deserializes the Purchase dynamic table, links it
 * into the event-package container, then reports success with error 0.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;


namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_ReadPurchase] 구매항목체크
    ///</summary>
    //  =============================================================================
    public class QA_ReadPurchase : IPacket
    {
        //  =========================================================================
        public QA_ReadPurchase()
        {
        }
        //  =========================================================================
        public uint Code
        {
            // This is a fixed literal code rather than an NCode table lookup.
            get { return 0x10030F03; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.Purchase.OnReadPurchase(string.Empty, false, ack.Error);
                    return;
                }

                NTable.NDynamic.Purchase.Deserialize(reader);

                string msg = string.Empty;

                // LinkPurchase runs after Purchase.Deserialize, so the event-package container
                // links against the purchase data just read.
                NTable.NDynamic.Static.Instance.EventPackageContainer.LinkPurchase();

                // On success the message is always the empty string set above, and the error code
                // is 0.
                Logic.NEvent.Static.Purchase.OnReadPurchase(msg, true, 0);
            }
        }
        //  =========================================================================
    }
}
