/*
 * Posts a cash-shop buy request with no body beyond its code; Send executes at once.
 */
using System;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NPerform.NGame.NJoin;

namespace Logic.NPerform.NGame.NCashShop
{
    public class QA_CashBuy : ICommand
    {
        // 생성 및 관리
        public QA_CashBuy()
        {
        }
        
        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NCashShop.QA_CashBuy "); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // The code is written as a literal here rather than taken from the protocol code
            // tables the auction commands use.
            Writer writer = new Writer(0x10030E10u);
            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send()
        {
            ICommand command = new QA_CashBuy();
            command.Execute();
        }
    }
}
