/*
 * Posts an auction summary search built from the user's current auction search list.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NPerform.NGame.NJoin;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace Logic.NPerform.NGame.NAuction
{
    public class QA_SearchSellItemSummary : ICommand
    {
        // 멤버 필드
        private bool itemSalesRegistration;
        private List<ushort> itemIndexList;
        private int pageIndex;

        // 생성 및 관리
        public QA_SearchSellItemSummary(bool itemSalesRegistration, List<ushort> itemIndexList, int pageIndex)
        {
            this.itemSalesRegistration = itemSalesRegistration;
            this.pageIndex = pageIndex;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_SearchSellItemSummary " + this.pageIndex); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // The list is rebuilt on every Execute from Static.Entity.User.Auction.SearchItemList,
            // taking each flyweight's Index.
            this.itemIndexList = new List<ushort>();
            foreach (BinaryFlyweight searchItemFlyweight in Static.Entity.User.Auction.SearchItemList)
            {
                itemIndexList.Add(searchItemFlyweight.Index);
            }

            // An empty search list posts nothing.
            if (itemIndexList.Count == 0)
            {
                return;
            }

            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Auction.QA_SearchSellItemSummary);

            // The flag goes first, then the indices.
            writer.Write(itemSalesRegistration);

            foreach (ushort index in this.itemIndexList)
            {
                writer.Write(index);
            }

            // Pads with zero indices up to PageItemLimit so the packet carries a full page. With a
            // limit of 10 and 3 indices, 7 zeros follow, giving 10 entries; at or above the limit,
            // no padding is added and every index is still written.
            int itemCount = 0;
            if (NConfig.Static.NLogic.Auction.PageItemLimit > itemIndexList.Count)
            {
                itemCount = NConfig.Static.NLogic.Auction.PageItemLimit - itemIndexList.Count;
            }

            for (int i = 0; i < itemCount; i++)
            {
                ushort index = (ushort)0;
                writer.Write(index);
            }

            Static.Entity.Channel.Post(writer);
        }

        // 정적 메서드
        public static void Send(bool itemSalesRegistration, List<ushort> itemIndexList, int pageIndex)
        {
            ICommand command = new QA_SearchSellItemSummary(itemSalesRegistration, itemIndexList, pageIndex);
            command.Execute();
        }
    }
}
