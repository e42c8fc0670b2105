// Stands in for the game server's random boxes (Logic.NProtocol.NState.NRun.NItem's QA_UseRandomBox):
// a bag item whose Item.csv row names a RandomBox.csv row is opened, one of the row's items is drawn by
// its rate (the server's own columns Items[i].Item/Count/Rate, which the client does not read), and it
// and the row's bonus items go into the bag in place of the box, in one item transaction.
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class RandomBox : IPart
    {
        /// <summary>
        /// One random box row: its type, the items drawn from (item, count, rate) and the bonus items.
        /// </summary>
        public class Box
        {
            public int Type;
            public List<int[]> Items = new List<int[]>();
            public List<int[]> BonusItems = new List<int[]>();
        }

        /// <summary>
        /// The boxes by the item index that opens them.
        /// </summary>
        public Dictionary<ushort, Box> BoxTree = new Dictionary<ushort, Box>();
        private Random random = new Random();
        private Server server;

        public void Register(Server server)
        {
            this.server = server;
            Dictionary<string, ushort> itemTree = new Dictionary<string, ushort>();
            Dictionary<string, ushort> boxItemTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                itemTree[row["Code"]] = ushort.Parse(row["Index"]);
                string box;
                if (row.TryGetValue("RandomBox.Expiration.Code", out box) && 0 < box.Length)
                {
                    boxItemTree[box] = ushort.Parse(row["Index"]);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("RandomBox"))
            {
                ushort boxItem;
                if (!boxItemTree.TryGetValue(row["Expiration.Code"], out boxItem))
                {
                    continue;
                }
                Box box = new Box();
                box.Type = (int)Enum.Parse(typeof(Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType), row["Type"]);
                for (int i = 0; row.ContainsKey("Items[" + i + "].Item") && 0 < row["Items[" + i + "].Item"].Length; i++)
                {
                    box.Items.Add(new int[] { itemTree[row["Items[" + i + "].Item"]], int.Parse(row["Items[" + i + "].Count"]), int.Parse(row["Items[" + i + "].Rate"]) });
                }
                for (int i = 0; row.ContainsKey("BonusItem[" + i + "].Item") && 0 < row["BonusItem[" + i + "].Item"].Length; i++)
                {
                    box.BonusItems.Add(new int[] { itemTree[row["BonusItem[" + i + "].Item"]], int.Parse(row["BonusItem[" + i + "].Count"]) });
                }
                BoxTree[boxItem] = box;
            }
            server.Game(Code.QA_UseRandomBox, QA_UseRandomBox);
        }

        /// <summary>
        /// Opens one box of the bag: the drawn item and the bonus items take its place, and the answer
        /// names the box's type, the drawn item and its count.
        /// </summary>
        private string QA_UseRandomBox(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item boxItem = Items.Search(character.Bag, itemNo);
            Box box;
            if (null == boxItem || !BoxTree.TryGetValue(boxItem.Index, out box))
            {
                return session.Refuse(Code.QA_UseRandomBox, World.ErrorUnknown, "no random box " + itemNo + " in the bag");
            }
            int total = 0;
            box.Items.ForEach(i => total += i[2]);
            int roll = random.Next(total);
            int[] drawn = box.Items.Find(i => (roll -= i[2]) < 0);
            List<int[]> gained = new List<int[]>(box.BonusItems);
            gained.Insert(0, drawn);
            if (!gained.TrueForAll(gain => Items.Fits(character, (ushort)gain[0], gain[1])))
            {
                return session.Refuse(Code.QA_UseRandomBox, World.ErrorUnknown, "bag full");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, boxItem, 1, transaction);
            foreach (int[] gain in gained)
            {
                Items.Put(server.World, character, (ushort)gain[0], gain[1], transaction);
            }
            transaction.Send(session);

            Writer writer = Session.Ack(Code.QA_UseRandomBox);
            writer.Write(box.Type);
            writer.Write(character.Bag.FindLast(i => i.Index == drawn[0]).No);
            writer.Write(drawn[0]);
            writer.Write(drawn[1]);
            writer.Write(0);
            session.Send(writer);
            return string.Format("{0} opens {1}: {2} x{3}, bonus {4}", character.Name, boxItem.Index, drawn[0], drawn[1],
                string.Join(", ", box.BonusItems.ConvertAll(i => i[0] + " x" + i[1])));
        }
    }
}
