/*
 * Posts an auction receive-money request, and Send executes at once.
 */
using System;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NPerform.NGame.NJoin;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NAuction
{
    public class QA_ReceiveMoney : ICommand
    {
        private long auctionNo;
        private long itemNo;
        private ushort itemIndex;
        private long sellPrice;
        private int upgradeLevel;

        // 생성 및 관리
        public QA_ReceiveMoney(long auctionNo, long itemNo, ushort itemIndex, long sellPrice, int upgradeLevel)
        {
            this.auctionNo = auctionNo;
            this.itemNo = itemNo;
            this.itemIndex = itemIndex;
            this.sellPrice = sellPrice;
            this.upgradeLevel = upgradeLevel;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_ReceiveMoney " + this.auctionNo + " " + this.itemNo + " " + this.itemIndex + " " + this.sellPrice + ""); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // Writes auction number, item number, item index, price and upgrade level; this is the
            // same layout as QA_CancelDeal without the request time.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_ReceiveMoney);
            writer.Write(auctionNo);
            writer.Write(itemNo);
            writer.Write(itemIndex);
            writer.Write(sellPrice);
            writer.Write(upgradeLevel);

            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(long auctionNo, long itemNo, ushort itemIndex, long sellPrice, int upgradeLevel)
        {
            ICommand command = new QA_ReceiveMoney(auctionNo, itemNo, itemIndex, sellPrice, upgradeLevel);
            command.Execute();
        }
    }
}
