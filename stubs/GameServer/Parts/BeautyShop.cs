// Stands in for the game server's beauty shop (Logic.NProtocol.NState.NRun.NUser's QA_CustomizeShape):
// the look at that order of a BeautyShop.csv row (its male list, then its female list) becomes the
// character's, for the row's common cost (else the look's own cost) in the account's cristals, or for
// one of the bag's beauty coupons of that row (Item.csv's BeautyCoupon column); the answer gives the
// character's six looks. The entry (QA_EnterBeautyShop) takes a character in a field to the gate place
// of a beauty shop warp (Dummy.csv's Npc.BeautyShopGate.Gate) as a portal's warp.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class BeautyShop : IPart
    {
        /// <summary>
        /// One shop row: the kind of look it changes, its common cost (0 without one) and its looks
        /// in order, each the look's row index and cost.
        /// </summary>
        public class Shop
        {
            public string Type;
            public int CommonCost;
            public List<int[]> Looks = new List<int[]>();
        }

        /// <summary>
        /// The shops by their expiration index.
        /// </summary>
        public Dictionary<int, Shop> ShopTree = new Dictionary<int, Shop>();

        /// <summary>
        /// The beauty coupons: the shop's expiration index by the coupon item's index.
        /// </summary>
        public Dictionary<ushort, int> CouponTree = new Dictionary<ushort, int>();

        /// <summary>
        /// The gate places of the beauty shop warps by their index.
        /// </summary>
        private readonly Dictionary<ushort, Dictionary<string, string>> gateTree = new Dictionary<ushort, Dictionary<string, string>>();

        public void Register(Server server)
        {
            HashSet<string> gates = new HashSet<string>();
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                string gate;
                if (row.TryGetValue("Npc.BeautyShopGate.Gate", out gate) && 0 < gate.Length)
                {
                    gates.Add(gate);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                if (gates.Contains(row["Code"]))
                {
                    gateTree[ushort.Parse(row["Index"])] = row;
                }
            }
            Dictionary<string, ushort> hairTree = new Dictionary<string, ushort>();
            Dictionary<string, int> shopCodeTree = new Dictionary<string, int>();
            foreach (Dictionary<string, string> row in Sheet.Read("Hair"))
            {
                hairTree[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("BeautyShop"))
            {
                Shop shop = new Shop();
                shop.Type = row["Type"];
                shop.CommonCost = "true" == row["UseCommonCost"] ? int.Parse(row["CommonCost"]) : 0;
                foreach (string list in new[] { "MaleList", "FemaleList" })
                {
                    string prefix;
                    for (int i = 0; row.ContainsKey((prefix = shop.Type + "." + list + "[" + i + "].") + "Flyweight") && 0 < row[prefix + "Flyweight"].Length; i++)
                    {
                        shop.Looks.Add(new int[] { hairTree[row[prefix + "Flyweight"]], int.Parse(row[prefix + "Cost"]) });
                    }
                }
                ShopTree[int.Parse(row["Expiration.Index"])] = shop;
                shopCodeTree[row["Expiration.Code"]] = int.Parse(row["Expiration.Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string shopCode;
                if (row.TryGetValue("BeautyCoupon.Expiration.Code", out shopCode) && shopCodeTree.ContainsKey(shopCode))
                {
                    CouponTree[ushort.Parse(row["Index"])] = shopCodeTree[shopCode];
                }
            }
            server.Game(Code.QA_CustomizeShape, QA_CustomizeShape);
            server.Game(Code.QA_EnterBeautyShop, QA_EnterBeautyShop);
        }

        /// <summary>
        /// Reads the place; answers, then NWorld.SN_WarpPlace to that beauty shop gate.
        /// </summary>
        private string QA_EnterBeautyShop(Session session, Reader reader)
        {
            ushort placeIndex;
            reader.Read(out placeIndex);
            Character character = session.Character;
            Dictionary<string, string> place;
            if (null == character || !character.InField || !gateTree.TryGetValue(placeIndex, out place))
            {
                return session.Refuse(Code.QA_EnterBeautyShop, World.ErrorUnknown, "no beauty shop gate " + placeIndex);
            }
            session.Send(Session.Ack(Code.QA_EnterBeautyShop));
            Field.MoveTo(session, place);
            return string.Format("{0} enters the beauty shop at place {1} of {2}", character.Name, placeIndex, place["World"]);
        }

        /// <summary>
        /// Changes the character's hair to the shop's look at that order for its cost in cristals.
        /// </summary>
        private string QA_CustomizeShape(Session session, Reader reader)
        {
            ushort shopIndex;
            ushort order;
            bool isMale;
            bool isFirstDecrementBagItemHandle;
            ulong itemHandle;
            reader.Read(out shopIndex);
            reader.Read(out order);
            reader.Read(out isMale);
            reader.Read(out isFirstDecrementBagItemHandle);
            reader.Read(out itemHandle);
            Account account = session.Account;
            Character character = session.Character;
            Shop shop;
            if (null == character || !ShopTree.TryGetValue(shopIndex, out shop) || order >= shop.Looks.Count || "Hair" != shop.Type)
            {
                return session.Refuse(Code.QA_CustomizeShape, World.ErrorUnknown, "no look " + order + " in beauty shop " + shopIndex);
            }
            int[] look = shop.Looks[order];
            Items.Transaction transaction = new Items.Transaction(character);
            string paid;
            if (isFirstDecrementBagItemHandle)
            {
                Item coupon = Items.Search(character.Bag, itemHandle);
                if (null == coupon || !CouponTree.ContainsKey(coupon.Index) || CouponTree[coupon.Index] != shopIndex)
                {
                    return session.Refuse(Code.QA_CustomizeShape, World.ErrorUnknown, "no coupon " + itemHandle + " of beauty shop " + shopIndex);
                }
                Items.Take(character, coupon, 1, transaction);
                paid = "coupon " + coupon.Index + ", " + Items.Total(character, coupon.Index) + " left";
            }
            else
            {
                int cost = 0 < shop.CommonCost ? shop.CommonCost : look[1];
                if (account.Cash < cost)
                {
                    return session.Refuse(Code.QA_CustomizeShape, World.ErrorUnknown, "not enough cristals (" + account.Cash + " < " + cost + ")");
                }
                account.Cash -= cost;
                transaction.SetCash(account.Cash);
                paid = cost + " cristals, cristals " + account.Cash;
            }
            character.Hair = (ushort)look[0];
            transaction.Send(session);

            Writer writer = Session.Ack(Code.QA_CustomizeShape);
            writer.Write(character.Body);
            writer.Write(character.Ear);
            writer.Write(character.Face);
            writer.Write(character.Hair);
            writer.Write(character.HairColor);
            writer.Write(character.LensColor);
            session.Send(writer);
            return string.Format("{0} takes hair {1} for {2}", character.Name, character.Hair, paid);
        }
    }
}
