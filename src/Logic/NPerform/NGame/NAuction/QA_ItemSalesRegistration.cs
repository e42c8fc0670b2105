/*
 * Posts a request to register an item for auction sale. The NPC handle, item number, stack count
 * and price are written in that order, and Send executes at once.
 */
using System;
using Logic.NFeature;
using Logic.NFeature.NResult;
using Logic.NPerform.NGame.NJoin;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NAuction
{
    public class QA_ItemSalesRegistration : ICommand
    {
        // 멤버 필드
        private uint npcHandle;
        private long itemNo;
        private int itemStackCount;
        /// <summary>
        /// QA_ItemSalesRegistrationTest passes 0 as npcHandle and a bag item's number cast to long.
        /// </summary>
        private long sellPrice;

        // 생성 및 관리
        public QA_ItemSalesRegistration(uint npcHandle, long itemNo, int itemStackCount, long sellPrice)
        {
            this.npcHandle = npcHandle;
            this.itemNo = itemNo;
            this.itemStackCount = itemStackCount;
            this.sellPrice = sellPrice;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_ItemSalesRegistration " + this.npcHandle + " " + this.itemNo + " " + this.itemStackCount + " " + this.sellPrice + ""); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // The packet layout is uint, long, int, long; changing a field's type changes the
            // bytes written.
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_ItemSalesRegistration);
            writer.Write(npcHandle);
            writer.Write(itemNo);
            writer.Write(itemStackCount);
            writer.Write(sellPrice);

            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(uint npcHandle, long itemNo, int itemStackCount, long sellPrice)
        {
            ICommand command = new QA_ItemSalesRegistration(npcHandle, itemNo, itemStackCount, sellPrice);
            command.Execute();
        }
    }
}
