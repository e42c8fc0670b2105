/*
 * Builds a request to buy one auction listing from seven seller-side values and posts it on the
 * entity channel. Send constructs the command and runs Execute at once; Execute writes every field
 * in a fixed order and posts without waiting for a reply.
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
    /// <summary>
    /// Asks to buy a listed item. The seller's values must match the listing so the server can
    /// identify the deal.
    /// </summary>
    public class QA_PurchaseItem : ICommand
    {
        // 멤버 필드
        private long sellerAuctionNo;
        private long sellerCharNo;
        private long sellerItemNo;
        private ushort sellerItemIndex;
        private long sellerSellPrice;
        private int itemUpgradeLevel;

        /// <summary>
        /// Written to the packet but left out of Description.
        /// </summary>
        private DateTime sellerRequestTime;

        // 생성 및 관리
        public QA_PurchaseItem(long sellerAuctionNo, long sellerCharNo, long sellerItemNo, ushort sellerItemIndex, long sellerSellPrice, DateTime sellerRequestTime, int itemUpgradeLevel)
        {
            this.sellerAuctionNo = sellerAuctionNo;
            this.sellerCharNo = sellerCharNo;
            this.sellerItemNo = sellerItemNo;
            this.sellerItemIndex = sellerItemIndex;
            this.sellerSellPrice = sellerSellPrice;
            this.sellerRequestTime = sellerRequestTime;
            this.itemUpgradeLevel = itemUpgradeLevel;            
        }

        // 프로퍼티
        public string Description // ICommand
        {
            // Omits the request time and upgrade level, so two requests that differ only in those
            // give the same text.
            get { return String.Format("NAuction.QA_PurchaseItem " + this.sellerAuctionNo + " " + this.sellerCharNo + " " + this.sellerItemNo + " " + this.sellerItemIndex + " " + this.sellerSellPrice + ""); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // Wire order: auction number, seller, item number, item index, price, request time,
            // upgrade level.
            Writer writer = new Writer(0x10031104u);
            // Swapping any two of these writes changes the packet layout, and each later field
            // would then be read from the wrong place.
            writer.Write(sellerAuctionNo);
            writer.Write(sellerCharNo);
            writer.Write(sellerItemNo);
            writer.Write(sellerItemIndex);
            writer.Write(sellerSellPrice);
            writer.Write(sellerRequestTime);
            writer.Write(itemUpgradeLevel);
     
            // Posting is the only effect here; no local state changes and no reply is handled.
            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(long sellerAuctionNo, long sellerCharNo, long sellerItemNo, ushort sellerItemIndex, long sellerSellPrice, DateTime sellerRequestTime, int itemUpgradeLevel)
        {
            // Constructor arguments follow the same order as the packet fields, with the upgrade
            // level moved last after the request time.
            ICommand command = new QA_PurchaseItem(sellerAuctionNo, sellerCharNo, sellerItemNo, sellerItemIndex, sellerSellPrice, sellerRequestTime, itemUpgradeLevel);
            command.Execute();
        }
    }
}
