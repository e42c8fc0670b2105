// Stands in for the game server's shops (Logic.NProtocol.NState.NRun.NStore, and the item shop's buy
// of NItem): sells the goods of the shipped tables (Resources/Table: ShopList.csv, the item shops by
// their expiration index and their items in order; ProductList.csv, the store's product lists by
// their index; Item.csv, each item's stack limit) for the
// character's money (the gold leaf shop's for its gold leaf, the event coin shop's for its coin
// items, under a good's EventCountLimit row's limit a day, counted by Operate.cs), and hands what it
// bought into its bag in one item transaction.
using System.Collections.Generic;
using System.IO;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game;

namespace GameServer.Parts
{
    public class Store : IPart
    {
        /// <summary>
        /// One item on sale: what it is paid with, the item, how many come, and the price.
        /// </summary>
        public class Goods
        {
            public string BuyType;
            public ushort ItemIndex;
            public int StackCount;
            public long Price;
            /// <summary>
            /// The coin item and how many of it an event coin good costs.
            /// </summary>
            public ushort CoinIndex;
            public int CoinCount;
            /// <summary>
            /// The event count limit's index and how many a day it allows (0: no limit).
            /// </summary>
            public int LimitIndex;
            public int LimitCount;
        }

        /// <summary>
        /// The steps of an item transaction (Logic.NProtocol.NState.NRun.NJoin.SN_TransactionContext.EType).
        /// </summary>
        public enum Step : byte
        {
            Create = 0,
            Stack = 2,
            InsertIntoBag = 4,
            SetMoney = 10,
            SetGoldLeaf = 21,
        }

        private Server server;
        /// <summary>
        /// The item shops' goods by the shop's expiration index, in the order the client counts them.
        /// </summary>
        public Dictionary<int, List<Goods>> ShopTree = new Dictionary<int, List<Goods>>();
        /// <summary>
        /// Each item's stack limit by its index.
        /// </summary>
        public Dictionary<ushort, int> StackTree = new Dictionary<ushort, int>();
        /// <summary>
        /// The store's product list goods by their index.
        /// </summary>
        public Dictionary<int, Goods> ProductTree = new Dictionary<int, Goods>();

        public void Register(Server server)
        {
            this.server = server;
            Load(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Table"));
            server.Game(Code.Item.CQ_BuyItem, CQ_BuyItem);
            server.Game(Code.Store.QA_ProductListItemBuy, QA_ProductListItemBuy);
        }

        /// <summary>
        /// Reads the shops and items from the client's own text tables.
        /// </summary>
        public void Load(string tablePath)
        {
            Dictionary<string, ushort> itemCodeTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Read(Path.Combine(tablePath, "Item.csv")))
            {
                ushort index = ushort.Parse(row["Index"]);
                itemCodeTree[row["Code"]] = index;
                string stack;
                StackTree[index] = row.TryGetValue("StackCount", out stack) && 0 < stack.Length ? int.Parse(stack) : 1;
            }
            Dictionary<string, int> limitTree = new Dictionary<string, int>();
            foreach (Dictionary<string, string> row in Read(Path.Combine(tablePath, "EventCountLimit.csv")))
            {
                limitTree[row["Code"]] = int.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Read(Path.Combine(tablePath, "ShopList.csv")))
            {
                List<Goods> goodsList = new List<Goods>();
                for (int i = 0; row.ContainsKey("Items[" + i + "].ItemCode"); i++)
                {
                    string prefix = "Items[" + i + "].";
                    if (0 == row[prefix + "ItemCode"].Length)
                    {
                        break;
                    }
                    Goods goods = new Goods();
                    goods.BuyType = row[prefix + "BuyType"];
                    goods.ItemIndex = itemCodeTree[row[prefix + "ItemCode"]];
                    goods.StackCount = Number(row, prefix + "StackCount", 1);
                    goods.Price = Number(row, prefix + "Price", 0);
                    if ("EventCoin" == goods.BuyType)
                    {
                        goods.CoinIndex = itemCodeTree[row[prefix + "CoinItems[0].Code"]];
                        goods.CoinCount = Number(row, prefix + "CoinItems[0].Count", 0);
                    }
                    goods.LimitCount = Number(row, prefix + "EventCountLimit.Count", 0);
                    if (0 < goods.LimitCount)
                    {
                        goods.LimitIndex = limitTree[row[prefix + "EventCountLimit.Code"]];
                    }
                    goodsList.Add(goods);
                }
                ShopTree[int.Parse(row["Expiration.Index"])] = goodsList;
            }
            foreach (Dictionary<string, string> row in Read(Path.Combine(tablePath, "ProductList.csv")))
            {
                Goods goods = new Goods();
                goods.BuyType = row["BuyType"];
                goods.ItemIndex = itemCodeTree[row["ItemCode"]];
                goods.StackCount = Number(row, "StackCount", 1);
                goods.Price = Number(row, "Price", 0);
                if (0 < Number(row, "CoinItems[0].Count", 0))
                {
                    goods.CoinIndex = itemCodeTree[row["CoinItems[0].Code"]];
                    goods.CoinCount = Number(row, "CoinItems[0].Count", 0);
                }
                ProductTree[int.Parse(row["Index"])] = goods;
            }
        }

        private static IEnumerable<Dictionary<string, string>> Read(string file)
        {
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>[0];
            }
            return new Swift.Infra.NSheet.Table(File.ReadAllText(file)).DataSet.Values;
        }

        private static int Number(Dictionary<string, string> row, string column, int value)
        {
            string text;
            return row.TryGetValue(column, out text) && 0 < text.Length ? int.Parse(text) : value;
        }

        /// <summary>
        /// The item shop's buy: the shop's item at that offset, for its price in money, into the bag
        /// (onto a stack of the same item while it has room, else into a free slot).
        /// </summary>
        private string CQ_BuyItem(Session session, Reader reader)
        {
            int shopIndex;
            ushort offset;
            ushort itemIndex;
            reader.Read(out shopIndex);
            reader.Read(out offset);
            reader.Read(out itemIndex);

            Character character = session.Character;
            List<Goods> goodsList;
            if (null == character || !ShopTree.TryGetValue(shopIndex, out goodsList) || offset >= goodsList.Count || goodsList[offset].ItemIndex != itemIndex)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "no such goods " + shopIndex + "/" + offset + "/" + itemIndex);
            }
            Goods goods = goodsList[offset];
            if ("GoldLeaf" == goods.BuyType)
            {
                return BuyForGoldLeaf(session, character, goods);
            }
            if ("EventCoin" == goods.BuyType)
            {
                return BuyForCoins(session, character, goods);
            }
            if ("Metho" != goods.BuyType)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "goods not sold for money");
            }
            if (character.Money < goods.Price)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "not enough money (" + character.Money + " < " + goods.Price + ")");
            }
            Writer transaction = Put(character, goods.ItemIndex, goods.StackCount);
            if (null == transaction)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "bag full");
            }
            character.Money -= goods.Price;
            transaction.Write((byte)Step.SetMoney);
            transaction.Write(character.Money);
            session.Send(transaction);

            Writer writer = Session.Ack(Code.Item.SA_BuyItem);
            writer.Write(itemIndex);
            session.Send(writer);
            return string.Format("{0} bought {1} x{2} for {3}, money {4}", character.Name, itemIndex, goods.StackCount, goods.Price, character.Money);
        }

        /// <summary>
        /// The store's product list buy: the product of that index for its price in money, into the bag;
        /// the answer names the product.
        /// </summary>
        private string QA_ProductListItemBuy(Session session, Reader reader)
        {
            int productIndex, itemIndex;
            reader.Read(out productIndex);
            reader.Read(out itemIndex);

            Character character = session.Character;
            Goods goods;
            if (null == character || !ProductTree.TryGetValue(productIndex, out goods) || goods.ItemIndex != itemIndex)
            {
                return session.Refuse(Code.Store.QA_ProductListItemBuy, World.ErrorUnknown, "no such product " + productIndex + "/" + itemIndex);
            }
            if (0 < goods.CoinCount)
            {
                return BuyProductForCoins(session, character, productIndex, goods);
            }
            if ("Metho" != goods.BuyType)
            {
                return session.Refuse(Code.Store.QA_ProductListItemBuy, World.ErrorUnknown, "product not sold for money");
            }
            if (character.Money < goods.Price)
            {
                return session.Refuse(Code.Store.QA_ProductListItemBuy, World.ErrorUnknown, "not enough money (" + character.Money + " < " + goods.Price + ")");
            }
            Writer transaction = Put(character, goods.ItemIndex, goods.StackCount);
            if (null == transaction)
            {
                return session.Refuse(Code.Store.QA_ProductListItemBuy, World.ErrorUnknown, "bag full");
            }
            character.Money -= goods.Price;
            transaction.Write((byte)Step.SetMoney);
            transaction.Write(character.Money);
            session.Send(transaction);

            Writer writer = Session.Ack(Code.Store.QA_ProductListItemBuy);
            writer.Write(productIndex);
            session.Send(writer);
            return string.Format("{0} bought product {1}: {2} x{3} for {4}, money {5}", character.Name, productIndex, itemIndex, goods.StackCount, goods.Price, character.Money);
        }

        /// <summary>
        /// A product paid with coin items (the gold apple pieces): its count of them taken off the bag's
        /// stacks, the product into the bag.
        /// </summary>
        private string BuyProductForCoins(Session session, Character character, int productIndex, Goods goods)
        {
            int coins = Items.Total(character, goods.CoinIndex);
            if (coins < goods.CoinCount)
            {
                return session.Refuse(Code.Store.QA_ProductListItemBuy, World.ErrorUnknown, "not enough of " + goods.CoinIndex + " (" + coins + " < " + goods.CoinCount + ")");
            }
            if (!Items.Fits(character, goods.ItemIndex, goods.StackCount))
            {
                return session.Refuse(Code.Store.QA_ProductListItemBuy, World.ErrorUnknown, "bag full");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            for (int count = goods.CoinCount; 0 < count; )
            {
                Item coin = character.Bag.Find(i => i.Index == goods.CoinIndex);
                int take = System.Math.Min(count, coin.Count);
                Items.Take(character, coin, take, transaction);
                count -= take;
            }
            Items.Put(server.World, character, goods.ItemIndex, goods.StackCount, transaction);
            transaction.Send(session);

            Writer writer = Session.Ack(Code.Store.QA_ProductListItemBuy);
            writer.Write(productIndex);
            session.Send(writer);
            return string.Format("{0} bought product {1}: {2} x{3} for {4} of {5}, {6} left", character.Name, productIndex, goods.ItemIndex, goods.StackCount, goods.CoinCount, goods.CoinIndex, coins - goods.CoinCount);
        }

        /// <summary>
        /// The gold leaf shop's buy: the goods for their price in the character's gold leaf (kept by
        /// the event part, which pays it), into the bag.
        /// </summary>
        private string BuyForGoldLeaf(Session session, Character character, Goods goods)
        {
            Dictionary<long, long> goldLeafTree = server.Part<Event>().GoldLeafTree;
            long goldLeaf;
            goldLeafTree.TryGetValue(character.No, out goldLeaf);
            if (goldLeaf < goods.Price)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "not enough gold leaf (" + goldLeaf + " < " + goods.Price + ")");
            }
            Writer transaction = Put(character, goods.ItemIndex, goods.StackCount);
            if (null == transaction)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "bag full");
            }
            goldLeaf -= goods.Price;
            goldLeafTree[character.No] = goldLeaf;
            transaction.Write((byte)Step.SetGoldLeaf);
            transaction.Write(goldLeaf);
            session.Send(transaction);

            Writer writer = Session.Ack(Code.Item.SA_BuyItem);
            writer.Write(goods.ItemIndex);
            session.Send(writer);
            return string.Format("{0} bought {1} x{2} for {3} gold leaf, gold leaf {4}", character.Name, goods.ItemIndex, goods.StackCount, goods.Price, goldLeaf);
        }

        /// <summary>
        /// The event coin shop's buy: the goods for their count of coin items, taken off the bag's
        /// stacks of that coin, into the bag.
        /// </summary>
        private string BuyForCoins(Session session, Character character, Goods goods)
        {
            int coins = Items.Total(character, goods.CoinIndex);
            if (coins < goods.CoinCount)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "not enough coins (" + coins + " < " + goods.CoinCount + ")");
            }
            if (0 < goods.LimitCount && Operate.EventCount(session, goods.LimitIndex) >= goods.LimitCount)
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "event count limit " + goods.LimitIndex + " reached");
            }
            if (!Items.Fits(character, goods.ItemIndex, goods.StackCount))
            {
                return session.Refuse(Code.Item.SA_BuyItem, World.ErrorUnknown, "bag full");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            for (int count = goods.CoinCount; 0 < count; )
            {
                Item coin = character.Bag.Find(i => i.Index == goods.CoinIndex);
                int take = System.Math.Min(count, coin.Count);
                Items.Take(character, coin, take, transaction);
                count -= take;
            }
            Items.Put(server.World, character, goods.ItemIndex, goods.StackCount, transaction);
            transaction.Send(session);

            Writer writer = Session.Ack(Code.Item.SA_BuyItem);
            writer.Write(goods.ItemIndex);
            session.Send(writer);
            string limit = 0 < goods.LimitCount ? string.Format(", event count {0} of limit {1} today", Operate.CountEvent(session, goods.LimitIndex), goods.LimitIndex) : "";
            return string.Format("{0} bought {1} x{2} for {3} of {4}, {5} left{6}", character.Name, goods.ItemIndex, goods.StackCount, goods.CoinCount, goods.CoinIndex, coins - goods.CoinCount, limit);
        }

        /// <summary>
        /// Puts count of the item into the character's bag and returns the transaction that tells
        /// its client so (to be sent once complete), or null when the bag has no room for it.
        /// </summary>
        public Writer Put(Character character, ushort itemIndex, int count)
        {
            int limit;
            if (!StackTree.TryGetValue(itemIndex, out limit) || limit < 1)
            {
                limit = 1;
            }
            Item stack = character.Bag.Find(i => i.Index == itemIndex && Item.EKind.Normal == i.Kind && i.Count + count <= limit);
            Writer writer = new Writer(Code.Join.SN_Transaction);
            if (null != stack)
            {
                stack.Count += count;
                int sortCount = 0;
                foreach (Item item in character.Bag.FindAll(i => i.Index == itemIndex))
                {
                    sortCount += item.Count;
                }
                writer.Write((byte)Step.Stack);
                writer.Write(stack.No);
                writer.Write(stack.Count);
                writer.Write(sortCount);
                return writer;
            }
            if (character.Bag.Count >= server.World.BagSize)
            {
                return null;
            }
            Item newItem = new Item();
            newItem.No = server.World.NewItemNo();
            newItem.Index = itemIndex;
            newItem.Kind = Item.EKind.Normal;
            newItem.Count = count;
            character.Bag.Add(newItem);
            writer.Write((byte)Step.Create);
            newItem.Write(writer, character.No);
            writer.Write((byte)Step.InsertIntoBag);
            writer.Write(0);                  // bind
            writer.Write(character.No);       // owner
            return writer;
        }
    }
}
