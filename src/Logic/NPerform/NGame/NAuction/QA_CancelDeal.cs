/*
 * Posts one auction cancel-deal request. Send builds the command and executes it immediately.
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
    public class QA_CancelDeal : ICommand
    {
        // 멤버 필드
        private int upgradeLevel;
        private long auctionNo;
        private long itemNo;
        private ushort itemIndex;
        private long sellPrice;
        private DateTime requestTime;

        // 생성 및 관리
        public QA_CancelDeal(long auctionNo, long itemNo, ushort itemIndex, long sellPrice, int upgradeLevel, DateTime requestTime)
        {
            // Fields are stored under their own names, so it does not matter that the constructor
            // takes upgradeLevel before requestTime.
            this.auctionNo = auctionNo;
            this.itemNo = itemNo;
            this.itemIndex = itemIndex;
            this.sellPrice = sellPrice;
            this.requestTime = requestTime;
            this.upgradeLevel = upgradeLevel;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            // Only the first four values appear in the description; upgradeLevel and requestTime
            // are left out.
            get { return String.Format("NAuction.QA_CancelDeal " + this.auctionNo + " " + this.itemNo + " " + this.itemIndex + " " + this.sellPrice + ""); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // The order is auction number, item number, item index, price, request time and then
            // upgrade level, which differs from the constructor's parameter order.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_CancelDeal);
            writer.Write(auctionNo);
            writer.Write(itemNo);
            writer.Write(itemIndex);
            writer.Write(sellPrice);
            writer.Write(requestTime);
            writer.Write(upgradeLevel);

            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(long auctionNo, long itemNo, ushort itemIndex, long sellPrice, int upgradeLevel, DateTime requestTime)
        {
            ICommand command = new QA_CancelDeal(auctionNo, itemNo, itemIndex, sellPrice, upgradeLevel, requestTime);
            command.Execute();
        }
    }
}
