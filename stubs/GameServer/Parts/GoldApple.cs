// Stands in for the game server's gold apples (Logic.NProtocol.NState.NRun.NItem's QA_BuyGoldApple): a
// gold apple good of the cristal shop (its item's GoldApple.IsGoldApple) bought for the account's
// cristals or the good's coupons; each apple draws a GoldAppleGroup row by its rate, then one of that
// group's GoldAppleItem rows by its rate, whose items go into the bag in one item transaction, and the
// answer lists the drawn rows' indexes. The coupon item is the Logic sheet's GoldApple.CouponIndex.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class GoldApple : IPart
    {
        private HashSet<int> appleItems = new HashSet<int>();
        private Dictionary<string, int> itemTree = new Dictionary<string, int>();
        private List<Dictionary<string, string>> groups;
        private List<Dictionary<string, string>> rows;
        private int couponIndex = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;
        private Random random = new Random();
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                itemTree[row["Code"]] = int.Parse(row["Index"]);
                string apple;
                if (row.TryGetValue("GoldApple.IsGoldApple", out apple) && "true" == apple)
                {
                    appleItems.Add(int.Parse(row["Index"]));
                }
            }
            // The coupon item of the client's settings (the Logic sheet), else its default.
            foreach (Dictionary<string, string> row in Sheet.Read("Logic"))
            {
                if ("GoldApple.CouponIndex" == row["Key"])
                {
                    couponIndex = int.Parse(row["Value"]);
                }
            }
            groups = Sheet.Read("GoldAppleGroup");
            rows = Sheet.Read("GoldAppleItem");
            server.Game(Code.QA_BuyGoldApple, QA_BuyGoldApple);
        }

        // One of the rows by their Rate column.
        private Dictionary<string, string> draw(List<Dictionary<string, string>> from)
        {
            int total = 0;
            from.ForEach(row => total += int.Parse(row["Rate"]));
            int roll = random.Next(total);
            foreach (Dictionary<string, string> row in from)
            {
                roll -= int.Parse(row["Rate"]);
                if (roll < 0)
                {
                    return row;
                }
            }
            return null;
        }

        private string QA_BuyGoldApple(Session session, Reader reader)
        {
            int shopIndex;
            bool useCoupon;
            reader.Read(out shopIndex);
            reader.Read(out useCoupon);
            Account account = session.Account;
            Character character = session.Character;
            CristalShop.Goods goods = CristalShop.GoodsList.Find(g => g.Index == shopIndex);
            if (null == character || null == goods || !appleItems.Contains(goods.ItemIndex))
            {
                return session.Refuse(Code.QA_BuyGoldApple, World.ErrorUnknown, "no gold apple goods " + shopIndex);
            }
            ushort coupon = (ushort)couponIndex;
            if (useCoupon && Items.Total(character, coupon) < goods.GoldAppleCoupons)
            {
                return session.Refuse(Code.QA_BuyGoldApple, World.ErrorUnknown, "not enough coupons (" + Items.Total(character, coupon) + " < " + goods.GoldAppleCoupons + ")");
            }
            if (!useCoupon && account.Cash < goods.Price)
            {
                return session.Refuse(Code.QA_BuyGoldApple, World.ErrorUnknown, "not enough cristals (" + account.Cash + " < " + goods.Price + ")");
            }
            List<Dictionary<string, string>> drawn = new List<Dictionary<string, string>>();
            Dictionary<ushort, int> counts = new Dictionary<ushort, int>();
            for (int i = 0; i < goods.StackCount; i++)
            {
                string group = draw(groups)["Code"];
                Dictionary<string, string> row = draw(rows.FindAll(r => r["GroupCode"] == group));
                drawn.Add(row);
                ushort index = (ushort)itemTree[row["ItemCode"]];
                counts[index] = (counts.ContainsKey(index) ? counts[index] : 0) + int.Parse(row["ItemCount"]);
            }
            foreach (KeyValuePair<ushort, int> pair in counts)
            {
                if (!Items.Fits(character, pair.Key, pair.Value))
                {
                    return session.Refuse(Code.QA_BuyGoldApple, World.ErrorUnknown, "bag full");
                }
            }
            Items.Transaction transaction = new Items.Transaction(character);
            if (useCoupon)
            {
                int left = goods.GoldAppleCoupons;
                foreach (Item item in character.Bag.FindAll(i => i.Index == coupon))
                {
                    if (0 == left)
                        break;
                    int take = Math.Min(left, item.Count);
                    Items.Take(character, item, take, transaction);
                    left -= take;
                }
            }
            else
            {
                account.Cash -= goods.Price;
                transaction.SetCash(account.Cash);
            }
            foreach (KeyValuePair<ushort, int> pair in counts)
            {
                Items.Put(server.World, character, pair.Key, pair.Value, transaction);
            }
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_BuyGoldApple);
            writer.Write(drawn.Count);
            List<string> names = new List<string>();
            foreach (Dictionary<string, string> row in drawn)
            {
                writer.Write(int.Parse(row["Index"]));
                names.Add(row["Index"] + ":" + row["ItemCode"] + " x" + row["ItemCount"]);
            }
            session.Send(writer);
            return string.Format("{0} buys {1} gold apple(s) of goods {2} for {3}, draws {4}; cristals {5}", character.Name, goods.StackCount, shopIndex,
                useCoupon ? goods.GoldAppleCoupons + " coupon(s)" : goods.Price + " cristals", string.Join(", ", names), account.Cash);
        }
    }
}
