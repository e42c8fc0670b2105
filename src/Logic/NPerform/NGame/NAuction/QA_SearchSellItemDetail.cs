/*
 * Posts a detail search for one item index, starting from a given auction number; Send executes at
 * once.
 */
using System;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NPerform.NGame.NJoin;

namespace Logic.NPerform.NGame.NAuction
{
    public class QA_SearchSellItemDetail : ICommand
    {
        // 멤버 필드
        private ushort itemIndex;
        private long startAuctionNo;

        // 생성 및 관리
        public QA_SearchSellItemDetail(ushort itemIndex, long startAuctionNo)
        {
            this.itemIndex = itemIndex;
            this.startAuctionNo = startAuctionNo;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_SearchSellItemDetail " + this.itemIndex + " " + this.startAuctionNo + ""); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // The ushort index is written before the long start number.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_SearchSellItemDetail);
            writer.Write(itemIndex);
            writer.Write(startAuctionNo);
                
            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(ushort itemIndex, long startAuctionNo)
        {
            ICommand command = new QA_SearchSellItemDetail(itemIndex, startAuctionNo);
            command.Execute();
        }
    }
}
