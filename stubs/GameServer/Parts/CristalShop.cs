// Stands in for the game server's cristal shop (the store's cristal goods: Logic.NProtocol.NState.NRun
// NStore's open and cristal buy, and NOperate's reads of the cristal shop and its tabs): sells its
// goods for the cristals that the account holds, into the character's bag in one item transaction; a good
// under a count limit sells that many times a month to an account until its time limit (Operate's SN_CountLimit).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game;

namespace GameServer.Parts
{
    public class CristalShop : IPart
    {
        /// <summary>
        /// One good of the shop: its index, the catalog group that lists it, the item, how many
        /// come, and the price in cristals; a limited one its count limit's index and count and the
        /// end of its sale.
        /// </summary>
        public class Goods
        {
            public int Index;
            public string Group;
            public ushort ItemIndex;
            public int StackCount;
            public int Price;
            public int GoldAppleCoupons;
            public int CountLimitIndex;
            public int CountLimit;
            public DateTime TimeLimitEnd;
        }

        /// <summary>
        /// The goods on sale, all in the group of the store's cristal catalog (Catalog.csv).
        /// </summary>
        public static readonly List<Goods> GoodsList = new List<Goods>
        {
            new Goods { Index = 23400, Group = "CristalGoods", ItemIndex = 23110, StackCount = 10, Price = 30 },
            new Goods { Index = 23401, Group = "CristalGoods", ItemIndex = 23111, StackCount = 10, Price = 40 },
            new Goods { Index = 23402, Group = "CristalGoods", ItemIndex = 23302, StackCount = 1, Price = 500 },
            new Goods { Index = 29300, Group = "CristalGoods", ItemIndex = 29300, StackCount = 10, Price = 200, GoldAppleCoupons = 1 },
            new Goods { Index = 29301, Group = "CristalGoods", ItemIndex = 29300, StackCount = 1, Price = 30, GoldAppleCoupons = 1 },
            new Goods { Index = 39650, Group = "CristalGoods", ItemIndex = 23111, StackCount = 3, Price = 20, CountLimitIndex = 39650, CountLimit = 2, TimeLimitEnd = DateTime.Today.AddDays(7) },
        };

        private const int BuyerAccount = 0;
        private const int InitDurationMonth = 1;
        private const int EnableDurationForever = 0;

        public const string Version = "1";

        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.Operate.QA_ReadCristalShopTab, QA_ReadCristalShopTab);
            server.Game(Code.Store.QA_StoreOpen, QA_StoreOpen);
            server.Game(Code.Store.QA_CrystalItemBuy, QA_CrystalItemBuy);
        }

        /// <summary>
        /// The tabs the shop opens on (the first of each) unless the client holds them, then its goods
        /// (NOperate.QA_ReadCristalShop), which nothing else of the client asks for.
        /// </summary>
        private string QA_ReadCristalShopTab(Session session, Reader reader)
        {
            string version;
            reader.Read(out version);
            // A client that holds this version keeps its tabs.
            Writer tab = Session.Ack(Code.Operate.QA_ReadCristalShopTab);
            tab.Write(Version != version);
            if (Version != version)
            {
                tab.Write(Version);
                for (int i = 0; i < 7; i++)
                {
                    tab.Write(0);             // first main and sub tab, each main tab's sub tab
                }
            }
            session.Send(tab);

            Writer goods = Session.Ack(Code.Operate.QA_ReadCristalShop);
            goods.Write(true);
            goods.Write(Version);
            goods.Write((uint)GoodsList.Count);
            foreach (Goods each in GoodsList)
            {
                goods.Write(each.Index);
                goods.Write(each.Group);
                goods.Write(false);           // show date time
                goods.Write(DateTime.MinValue);
                goods.Write(DateTime.MaxValue);
                goods.Write(each.Price);
                goods.Write(0);               // discount
                goods.Write((int)each.ItemIndex);
                goods.Write(each.StackCount);
                goods.Write(0);               // period
                goods.Write(0);               // main tab
                goods.Write(0);               // sub tab
                goods.Write(true);            // direct buy
                goods.Write(false);           // period before name
                goods.Write(0);               // label type
                goods.Write(0 != each.CountLimitIndex);   // count limit: index, count, buyer, init and enable duration
                if (0 != each.CountLimitIndex)
                {
                    goods.Write(each.CountLimitIndex);
                    goods.Write(each.CountLimit);
                    goods.Write(BuyerAccount);
                    goods.Write(InitDurationMonth);
                    goods.Write(EnableDurationForever);
                }
                goods.Write(0 != each.CountLimitIndex);   // time limit: its end
                if (0 != each.CountLimitIndex)
                {
                    goods.Write(each.TimeLimitEnd);
                }
                goods.Write(each.Price);      // the price paid now (no hot time discount)
                goods.Write(each.GoldAppleCoupons); // gold apple coupons
                goods.Write(0);               // package items
            }
            session.Send(goods);
            return string.Format("{0} and {1} goods, version {2} (client had \"{3}\")", Version != version ? "tabs" : "tabs kept", GoodsList.Count, Version, version);
        }

        /// <summary>
        /// Opens the store the client asks for, on the tab it asks for.
        /// </summary>
        private string QA_StoreOpen(Session session, Reader reader)
        {
            int storeType, storeIndex, subTabIndex;
            reader.Read(out storeType);
            reader.Read(out storeIndex);
            reader.Read(out subTabIndex);
            Writer writer = Session.Ack(Code.Store.QA_StoreOpen);
            writer.Write(storeType);
            writer.Write(storeIndex);
            writer.Write(subTabIndex);
            session.Send(writer);
            return string.Format("store {0}, tab {1}/{2}", storeType, storeIndex, subTabIndex);
        }

        /// <summary>
        /// Buys the goods asked for with the account's cristals: all of them or none.
        /// </summary>
        private string QA_CrystalItemBuy(Session session, Reader reader)
        {
            uint packetFrame;
            int count;
            reader.Read(out packetFrame);
            reader.Read(out count);
            List<Goods> bought = new List<Goods>();
            long price = 0;
            for (int i = 0; i < count; i++)
            {
                int goodsIndex, itemIndex, storeIndex, catalogIndex;
                reader.Read(out goodsIndex);
                reader.Read(out itemIndex);
                reader.Read(out storeIndex);
                reader.Read(out catalogIndex);
                Goods goods = GoodsList.Find(g => g.Index == goodsIndex && g.ItemIndex == itemIndex);
                if (null == goods)
                {
                    return session.Refuse(Code.Store.QA_CrystalItemBuy, World.ErrorUnknown, "no such goods " + goodsIndex + "/" + itemIndex);
                }
                bought.Add(goods);
                price += goods.Price;
            }
            Account account = session.Account;
            Character character = session.Character;
            if (null == character || 0 == bought.Count)
            {
                return session.Refuse(Code.Store.QA_CrystalItemBuy, World.ErrorUnknown, "nothing to buy");
            }
            if (account.Cash < price)
            {
                return session.Refuse(Code.Store.QA_CrystalItemBuy, World.ErrorUnknown, "not enough cristals (" + account.Cash + " < " + price + ")");
            }
            foreach (Goods goods in bought)
            {
                int limited = bought.FindAll(g => g == goods).Count;
                if (0 != goods.CountLimitIndex && Operate.LimitCount(session, goods.CountLimitIndex) + limited > goods.CountLimit)
                {
                    return session.Refuse(Code.Store.QA_CrystalItemBuy, World.ErrorUnknown, string.Format("goods {0} bought {1} of its limit {2} this month", goods.Index, Operate.LimitCount(session, goods.CountLimitIndex), goods.CountLimit));
                }
                if (0 != goods.CountLimitIndex && DateTime.Now >= goods.TimeLimitEnd)
                {
                    return session.Refuse(Code.Store.QA_CrystalItemBuy, World.ErrorUnknown, "goods " + goods.Index + " no longer sold");
                }
            }
            if (character.Bag.Count + bought.Count > character.BagSize)
            {
                return session.Refuse(Code.Store.QA_CrystalItemBuy, World.ErrorUnknown, "bag full");
            }
            account.Cash -= price;
            Items.Transaction transaction = new Items.Transaction(character);
            List<string> names = new List<string>();
            foreach (Goods goods in bought)
            {
                // Onto a stack of the same item while it has room, else into a free slot.
                Item stack = character.Bag.Find(i => i.Index == goods.ItemIndex && Item.EKind.Normal == i.Kind && i.Count + goods.StackCount <= Items.RowTree[goods.ItemIndex].StackCount);
                if (null != stack)
                {
                    stack.Count += goods.StackCount;
                    transaction.Stack(stack, Items.Total(character, goods.ItemIndex));
                }
                else
                {
                    Item item = Items.NewItem(server.World, goods.ItemIndex, goods.StackCount);
                    character.Bag.Add(item);
                    transaction.Create(item);
                    transaction.InsertIntoBag();
                }
                names.Add(goods.ItemIndex + " x" + goods.StackCount);
            }
            transaction.SetCash(account.Cash);
            transaction.Send(session);
            string limits = string.Empty;
            foreach (Goods goods in bought.FindAll(g => 0 != g.CountLimitIndex))
            {
                limits += string.Format(", count {0} of limit {1} this month", Operate.CountLimit(session, goods.CountLimitIndex), goods.CountLimitIndex);
            }
            session.Send(Session.Ack(Code.Store.QA_CrystalItemBuy));
            return string.Format("{0} bought {1} for {2} cristals, cristals {3}{4}", character.Name, string.Join(", ", names), price, account.Cash, limits);
        }
    }
}
