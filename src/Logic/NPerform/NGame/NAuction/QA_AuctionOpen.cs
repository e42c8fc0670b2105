/*
 * Posts a single auction-open request carrying a version string; Send builds the command and runs
 * Execute at once.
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
    public class QA_AuctionOpen : ICommand
    {
        // 멤버 필드
        private string version;

        // 생성 및 관리
        public QA_AuctionOpen(string version)
        {
            this.version = version;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_AuctionOpen : {0}", version); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // Posts on Static.Entity.Channel and returns; no reply is read here, so the channel
            // must already be open.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_AuctionOpen);
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(string version)
        {
            ICommand command = new QA_AuctionOpen(version);
            command.Execute();
        }
    }
}
