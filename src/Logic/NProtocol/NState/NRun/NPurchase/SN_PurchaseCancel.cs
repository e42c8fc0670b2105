/*
 * Reads a cash number and raises the purchase-cancel event with it. The read's result is not
 * checked.
 */
namespace Logic.NProtocol.NState.NRun.NPurchase
{
    public class SN_PurchaseCancel : IPacket
    {
        #region Constructors
        public SN_PurchaseCancel() { }

        public uint Code { get { return (uint)NCode.Game.Purchase.SN_PurchaseCancel; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            long cashNo;
            reader.Read(out cashNo);

            Logic.NEvent.Static.Purchase.OnPurchaseCancel(cashNo);
        }
        #endregion
    }
}
