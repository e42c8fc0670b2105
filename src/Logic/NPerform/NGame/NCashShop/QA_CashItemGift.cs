/*
 * Sends a cash shop gift request. Execute writes the frame value, the recipient number
 * giftFriendNo, and then each int of GiftItems.GiftList in list order, and posts it on the shared
 * channel; Send just builds and runs the command.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NCashShop
{

    public class QA_CashItemGift : ICommand
    {
        private uint packetFrame;
        private long giftFriendNo;
        private GiftItems giftItems;

        public class GiftItems
        {
            public List<int> GiftList = new List<int>();
        }

        public QA_CashItemGift(uint packetFrame, long giftFriendNo, GiftItems giftItems)
        {
            this.packetFrame = packetFrame;
            this.giftFriendNo = giftFriendNo;
            this.giftItems = giftItems;
        }

        public string Description
        {
            get { return string.Format("NCashShop.QA_CashItemGift "); }
        }


        public void Execute()
        {
            var writer = new Writer(268635649u);
            writer.Write(packetFrame);
            writer.Write(giftFriendNo);
            // No count comes before the indices, so an empty GiftList sends only the frame and the
            // recipient. A duplicate index is written as many times as it appears in the list.
            foreach (var giftIndex in giftItems.GiftList)
            {
                writer.Write(giftIndex);
            }
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(uint packetFrame, long giftFriendNo, GiftItems giftItems)
        {
            var command = new QA_CashItemGift(packetFrame, giftFriendNo, giftItems);
            command.Execute();
        }
    }

}
