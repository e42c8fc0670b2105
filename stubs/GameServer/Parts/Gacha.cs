// Stands in for the game server's gacha shop (Logic.NProtocol.NState.NRun.NItem's QA_Gacha): a draw of
// one or ten items from a GachaShop.csv row, paid with the row's price a draw in the account's cristals
// (a free row's draw costs none: one gacha coupon of the bag, an Item row of GachaCoupon columns, or else
// once a day a tab), each item drawn by the rates of the row's items (the
// server's own columns Price and Items[i].Item/Rate, which the client does not read), put into the bag in
// one item transaction before the answer names them.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Gacha : IPart
    {
        /// <summary>
        /// One gacha shop row: free or not, its price a draw and its items (item index, rate).
        /// </summary>
        public class Shop
        {
            public bool Free;
            public long Price;
            public List<int[]> Items = new List<int[]>();
        }

        public Dictionary<int, Shop> ShopTree = new Dictionary<int, Shop>();
        /// <summary>
        /// Each account's next free draw of the three tabs (equipment, armour, accessory).
        /// </summary>
        public Dictionary<Account, DateTime[]> FreeTimeTree = new Dictionary<Account, DateTime[]>();
        /// <summary>
        /// The gacha coupons' item indexes (the Item rows that fill GachaCoupon.GachaLevel).
        /// </summary>
        public HashSet<ushort> Coupons = new HashSet<ushort>();
        private Random random = new Random();
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            Dictionary<string, ushort> itemTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                itemTree[row["Code"]] = ushort.Parse(row["Index"]);
                if (row.ContainsKey("GachaCoupon.GachaLevel") && 0 < row["GachaCoupon.GachaLevel"].Length)
                {
                    Coupons.Add(ushort.Parse(row["Index"]));
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("GachaShop"))
            {
                Shop shop = new Shop();
                shop.Free = bool.Parse(row["Free"]);
                shop.Price = long.Parse(row["Price"]);
                for (int i = 0; row.ContainsKey("Items[" + i + "].Item") && 0 < row["Items[" + i + "].Item"].Length; i++)
                {
                    shop.Items.Add(new int[] { itemTree[row["Items[" + i + "].Item"]], int.Parse(row["Items[" + i + "].Rate"]) });
                }
                ShopTree[int.Parse(row["Index"])] = shop;
            }
            server.Game(Code.QA_Gacha, QA_Gacha);
        }

        /// <summary>
        /// Draws one or ten items of the shop asked for: the cristals go, the items come into the bag,
        /// and the answer names the tab, its next free draw (for a free one) and the items drawn.
        /// </summary>
        private string QA_Gacha(Session session, Reader reader)
        {
            int shopIndex;
            ushort gacha;
            bool isOnetime, isFree;
            reader.Read(out shopIndex);
            reader.Read(out gacha);
            reader.Read(out isOnetime);
            reader.Read(out isFree);
            Character character = session.Character;
            Account account = session.Account;
            Shop shop;
            if (!ShopTree.TryGetValue(shopIndex, out shop) || 0 == shop.Items.Count || 2 < gacha)
            {
                return session.Refuse(Code.QA_Gacha, World.ErrorUnknown, "no gacha " + shopIndex + "/" + gacha);
            }
            int count = isOnetime ? 1 : 10;
            long cost = isFree ? 0 : shop.Price * count;
            DateTime[] freeTime;
            if (!FreeTimeTree.TryGetValue(account, out freeTime))
            {
                FreeTimeTree[account] = freeTime = new DateTime[3];
            }
            Item coupon = isFree ? character.Bag.Find(i => Coupons.Contains(i.Index)) : null;
            if (isFree && (!shop.Free || !isOnetime || (null == coupon && DateTime.Now < freeTime[gacha])))
            {
                return session.Refuse(Code.QA_Gacha, World.ErrorUnknown, "no free draw of gacha " + shopIndex + "/" + gacha);
            }
            if (account.Cash < cost)
            {
                return session.Refuse(Code.QA_Gacha, World.ErrorUnknown, "not enough cristals (" + account.Cash + " < " + cost + ")");
            }
            if (character.BagSize < character.Bag.Count + count)
            {
                return session.Refuse(Code.QA_Gacha, World.ErrorUnknown, "bag full");
            }
            int total = 0;
            shop.Items.ForEach(i => total += i[1]);
            Items.Transaction transaction = new Items.Transaction(character);
            if (null != coupon)
            {
                Items.Take(character, coupon, 1, transaction);
            }
            List<Item> drawn = new List<Item>();
            for (int n = 0; n < count; n++)
            {
                int roll = random.Next(total);
                ushort index = (ushort)shop.Items.Find(i => (roll -= i[1]) < 0)[0];
                Items.Put(server.World, character, index, 1, transaction);
                drawn.Add(character.Bag.FindLast(i => i.Index == index));
            }
            account.Cash -= cost;
            transaction.SetCash(account.Cash);
            transaction.Send(session);
            if (isFree && null == coupon)
            {
                freeTime[gacha] = DateTime.Now.AddDays(1);
            }

            Writer writer = Session.Ack(Code.QA_Gacha);
            writer.Write(isFree);
            writer.Write(gacha);
            writer.Write(freeTime[gacha]);
            writer.Write(drawn.Count);
            drawn.ForEach(i => writer.Write(i.No));
            session.Send(writer);
            return string.Format("{0} draws {1} from gacha {2}/{3} for {4}, cristals {5}: {6}", character.Name, count, shopIndex, gacha,
                null != coupon ? "coupon " + coupon.Index + ", " + Items.Total(character, coupon.Index) + " left" : cost + " cristals",
                account.Cash, string.Join(", ", drawn.ConvertAll(i => i.Index.ToString())));
        }
    }
}
