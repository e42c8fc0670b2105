/*
 * Stores the cash balance from the packet on the account and raises the purchase cash-update
 * event. It also notifies the transaction listener when one is registered.
 */
namespace Logic.NProtocol.NState.NRun.NPurchase
{
    public class SN_UpdateCash : IPacket
    {
        #region Constructors
        public SN_UpdateCash() { }

        public uint Code { get { return (uint)NCode.Game.Purchase.SN_UpdateCash; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            long cash;
            reader.Read(out cash);
            // The account is updated before either event, so listeners read the new balance.
            Logic.Static.Entity.Account.Cash = cash;

            Logic.NEvent.Static.Purchase.OnUpdateCash(cash);

            if (Logic.NEvent.Static.GameTransaction != null)
            {
                Logic.NEvent.Static.GameTransaction.OnSetCash();
            }
        }
        #endregion
    }
}
