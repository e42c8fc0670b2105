/*
 * Sends a crystal shop purchase request. The caller fills PurchaseItems.PurchaseTree with BuyItems
 * pairs, Send builds the command, and Execute writes the frame, the entry count and the two
 * indices of each BuyItems before posting on the shared channel. The dictionary key itself is
 * never written; it only keeps the entries apart.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NCristalShop
{

    public class QA_CristalItemBuy : ICommand
    {
        private uint packetFrame;
        private PurchaseItems purchaseItems;
        public class PurchaseItems
        {
            public class BuyItems
            {
                public int CristalShopFlyIndex;
                public int CristalShopItemFlyIndex;

                public BuyItems(int cristalShopFlyIndex, int cristalShopItemFlyIndex)
                {
                    CristalShopFlyIndex = cristalShopFlyIndex;
                    CristalShopItemFlyIndex = cristalShopItemFlyIndex;
                }
            }
            /// <summary>
            /// The int key allows one BuyItems per key. Add with an existing key throws, while the
            /// indexer overwrites the old entry.
            /// </summary>
            public Dictionary<int, BuyItems> PurchaseTree = new Dictionary<int, BuyItems>();
        }

        public QA_CristalItemBuy(uint packetFrame, PurchaseItems purchaseItems)
        {
            this.packetFrame = packetFrame;
            this.purchaseItems = purchaseItems;
        }

        public string Description
        {
            get { return string.Format("NCristalShop.QA_CristalItemBuy : "); }
        }

        public void Execute()
        {
            // The count comes from the same dictionary that is enumerated below, so it matches the
            // pairs that follow. For example, 3 entries write the count 3 and then 6 ints.
            var cristalShopCount = purchaseItems.PurchaseTree.Count;

            Writer writer = new Writer(Logic.NProtocol.NCode.Game.CristalShop.QA_CristalItemBuy);
            writer.Write(packetFrame);
            writer.Write(cristalShopCount);
            foreach (System.Collections.Generic.KeyValuePair<int, PurchaseItems.BuyItems> itr in purchaseItems.PurchaseTree)
            {
                writer.Write(itr.Value.CristalShopFlyIndex); // 크리스탈비행선 인덱스
                writer.Write(itr.Value.CristalShopItemFlyIndex); // 크리스탈비행선 아이템 인덱스
            }
            Static.Entity.Channel.Post(writer);
        }
        public static void Send(uint packetFrame, PurchaseItems purchaseItems)
        {
            var command = new QA_CristalItemBuy(packetFrame, purchaseItems);
            command.Execute();
        }

    }

}
