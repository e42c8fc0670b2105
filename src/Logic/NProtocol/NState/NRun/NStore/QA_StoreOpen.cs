/*
 * Reads the price step, store id and tab id that follow the ack, in that order, and passes them to
 * the store-open event. No state is stored.
 */
namespace Logic.NProtocol.NState.NRun.NStore
{
    public class QA_StoreOpen : IPacket
    {
        public QA_StoreOpen() { }

        public uint Code { get { return (uint)NCode.Game.Store.QA_StoreOpen; } }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            using (var a = new Code.Ack(reader))
            {
                bool OK;

                int storePriceStep;
                OK = reader.Read(out storePriceStep);

				int storeId;
                OK = reader.Read(out storeId);

                int tabId;
                OK = reader.Read(out tabId);
                Swift.Infra.Trace.Assert(T == OK);

                Logic.NEvent.Static.GameStore.OnStoreOpen(storePriceStep,storeId,tabId);
            }
        }
    }
}
