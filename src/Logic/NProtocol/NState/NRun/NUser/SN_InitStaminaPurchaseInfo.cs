/*
 * Initializes stamina purchase state. After a successful ack it reads how many purchases have been
 * made and looks up the table row for the next one. Both are stored on the account, and the
 * join-flow event receives them.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Flyweight = Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight;
    using Swift.Infra.Network.Packet;

    internal class SN_InitStaminaPurchaseInfo : IPacket
    {
        public uint Code
        {
            get
            {
                return 268634377u;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;

            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                bool read;
                int nPurchaseCnt;

                read = reader.Read(out nPurchaseCnt);

                Swift.Infra.Trace.Assert(primitive == read);

                // The next purchase's row index is the count plus one: 0 purchases looks up row 1,
                // and 4 looks up row 5.
                int nNextPurchaseCnt = nPurchaseCnt + 1;

                Flyweight nextPurchaseData = Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Static.Instance.Container.SearchIndex(nNextPurchaseCnt);

                // The assert expects a row to exist for every count the server sends; execution
                // continues past it either way.
                Swift.Infra.Trace.Assert(null != nextPurchaseData);

                Logic.Static.Entity.Account.SetPurchaseCount(nPurchaseCnt);
                Logic.Static.Entity.Account.SetStaminaPurchaseFlyweight(nextPurchaseData);

                Logic.NEvent.Static.GameJoin.OnInitStaminaPurchaseInfo(nPurchaseCnt, nextPurchaseData);
            }
        }
    }
}
