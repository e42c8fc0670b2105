/*
 * Posts a request for an item's standard sale price, given its item number; Send executes at once.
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
    public class QA_ItemSalesStandardPrice : ICommand
    {
        // 멤버 필드
        private ulong itemNo;

        // 생성 및 관리
        public QA_ItemSalesStandardPrice(ulong itemNo)
        {
            this.itemNo = itemNo;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_ItemSalesStandardPrice : {0}", itemNo); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_ItemSalesStandardPrice);
            writer.Write(itemNo);

            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(ulong itemNo)
        {
            ICommand command = new QA_ItemSalesStandardPrice(itemNo);
            command.Execute();
        }
    }
}
