/*
 * Builds and posts one cash shop purchase request. The caller fills PurchaseItems.PurchaseTree,
 * Send wraps it in a command, and Execute writes the frame value and then every key/value pair
 * onto the shared Static.Entity.Channel. Nothing is kept after the post.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NCashShop
{

    public class QA_CashItemBuy : ICommand
    {
        private uint packetFrame;
        private PurchaseItems purchaseItems;
        public class PurchaseItems
        {
            public Dictionary<int, int> PurchaseTree = new Dictionary<int, int>();
        }

        public QA_CashItemBuy(uint packetFrame, PurchaseItems purchaseItems)
        {
            this.packetFrame = packetFrame;
            this.purchaseItems = purchaseItems;
        }

        public string Description
        {
            get { return string.Format("NCashShop.QA_CashItemBuy : "); }
        }

        public void Execute()
        {
            var writer = new Writer(268635648u);
            writer.Write(packetFrame);

            // Key and value go out as a pair for each entry, in the Dictionary's enumeration
            // order. No entry count is written before the pairs, so an empty tree sends only
            // packetFrame.
            foreach (var child in purchaseItems.PurchaseTree)
            {
                writer.Write(child.Key); // 캐시샵 비행선 인덱스
                writer.Write(child.Value);  // 캐시샵 비행선 아이템 인덱스
            }
            Static.Entity.Channel.Post(writer);
        }
        public static void Send(uint packetFrame, PurchaseItems purchaseItems)
        {
            var command = new QA_CashItemBuy(packetFrame, purchaseItems);
            command.Execute();
        }

    }

}
