/*
 * Posts a trade-item search request with no body beyond its code; Send executes at once.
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
    public class QA_SearchTradeItem : ICommand
    {
        // 생성 및 관리
        public QA_SearchTradeItem()
        {
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_SearchTradeItem "); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_SearchTradeItem);
            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send()
        {
            ICommand command = new QA_SearchTradeItem();
            command.Execute();
        }
    }
}
