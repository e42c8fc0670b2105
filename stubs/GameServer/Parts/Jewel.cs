// Stands in for the game server's jewel deck (the jewel requests of Logic.NProtocol.NState.NRun.NItem):
// each character's deck of pages of three slots, a bag jewel (an item row with a jewel color) put
// into an empty slot of an open page, and taken back into the bag for its row's detach money; three bag jewels of a row with a combine combined for its money,
// by its rate (of 100) into the row it names, else the two materials are lost; three bag jewels of one
// grade transformed for the grade's money into a jewel of its sets, each by its rate; a page ticket
// (an item row of JewelPageExpansion) adds its pages to the deck, up to the client's maximum.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Jewel : IPart
    {
        // The pages a deck has at first and the slots of a page (the client's Jewel settings).
        private static readonly int pageCount = Logic.NConfig.Static.NLogic.Jewel.DefaultPageCount;
        private const int slotCount = 3;

        // By character its deck's jewels by page and slot.
        public static Dictionary<long, Dictionary<int, Item>> DeckTree = new Dictionary<long, Dictionary<int, Item>>();
        // By character the pages its tickets added to the deck's first ones.
        public static Dictionary<long, int> ExpansionTree = new Dictionary<long, int>();
        // The item rows that are jewels.
        private HashSet<ushort> jewelSet = new HashSet<ushort>();
        // By jewel row the money its detach costs.
        private Dictionary<ushort, int> detachCostTree = new Dictionary<ushort, int>();
        // By jewel row its combine's money, rate and result row.
        private Dictionary<ushort, int[]> combineTree = new Dictionary<ushort, int[]>();
        // By jewel row its grade; by grade its transform's money and sets (rate, result row).
        private Dictionary<ushort, string> gradeTree = new Dictionary<ushort, string>();
        private Dictionary<string, int> transformCostTree = new Dictionary<string, int>();
        private Dictionary<string, List<int[]>> transformSetTree = new Dictionary<string, List<int[]>>();
        private Server server;
        private System.Random random = new System.Random();

        public void Register(Server server)
        {
            this.server = server;
            Dictionary<string, ushort> indexTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                indexTree[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string color;
                if (row.TryGetValue("Jewel.Color", out color) && 0 < color.Length)
                {
                    jewelSet.Add(ushort.Parse(row["Index"]));
                    gradeTree[ushort.Parse(row["Index"])] = row["Jewel.Grade"];
                    detachCostTree[ushort.Parse(row["Index"])] = int.Parse(row["Jewel.DetachCost"]);
                }
                string result;
                if (row.TryGetValue("JewelCombine.BaseJewelCode", out result) && 0 < result.Length)
                {
                    combineTree[ushort.Parse(row["Index"])] = new int[] { int.Parse(row["JewelCombine.Cost"]), int.Parse(row["JewelCombine.Rate"]), indexTree[result] };
                }
            }
            server.Game(Code.QA_MoveFromBagToJewelDeck, QA_MoveFromBagToJewelDeck);
            server.Game(Code.QA_UseJewelCombine, QA_UseJewelCombine);
            server.Game(Code.QA_UseJewelTransform, QA_UseJewelTransform);
            server.Game(Code.QA_MoveFromJewelDeckToBag, QA_MoveFromJewelDeckToBag);
            server.Game(Code.QA_JewelDeckExpansionPageCount, QA_JewelDeckExpansionPageCount);
            foreach (Dictionary<string, string> row in Sheet.Read("JewelGrade"))
            {
                string cost;
                if (false == row.TryGetValue("JewelTransform.Cost", out cost) || 0 == cost.Length)
                {
                    continue;
                }
                transformCostTree[row["Code"]] = int.Parse(cost);
                transformSetTree[row["Code"]] = new List<int[]>();
                for (int i = 0; row.ContainsKey("JewelTransform.Sets[" + i + "].Rate") && 0 < row["JewelTransform.Sets[" + i + "].Rate"].Length; i++)
                {
                    transformSetTree[row["Code"]].Add(new int[] { int.Parse(row["JewelTransform.Sets[" + i + "].Rate"]), indexTree[row["JewelTransform.Sets[" + i + "].TransformCode"]] });
                }
            }
        }

        private static int expansion(Character character)
        {
            int pages;
            return ExpansionTree.TryGetValue(character.No, out pages) ? pages : 0;
        }

        /// <summary>
        /// Spends a page ticket of the bag (an item row of JewelPageExpansion.ExpansionCount) for
        /// that many more deck pages, refused past the client's maximum (Jewel.MaxPageCount); the
        /// answer carries all the pages added to the first ones.
        /// </summary>
        private string QA_JewelDeckExpansionPageCount(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item ticket = Items.Search(character.Bag, itemNo);
            string count = null;
            Dictionary<string, string> row = null == ticket ? null : Sheet.Read("Item").Find(each => each["Index"] == ticket.Index.ToString());
            if (null == row || false == row.TryGetValue("JewelPageExpansion.ExpansionCount", out count) || 0 == count.Length)
            {
                return session.Refuse(Code.QA_JewelDeckExpansionPageCount, World.ErrorUnknown, "no jewel page ticket " + itemNo + " in the bag");
            }
            int pages = expansion(character) + int.Parse(count);
            if (pageCount + pages > Logic.NConfig.Static.NLogic.Jewel.MaxPageCount)
            {
                return session.Refuse(Code.QA_JewelDeckExpansionPageCount, World.ErrorUnknown, string.Format("{0} pages would pass the maximum {1}", pageCount + pages, Logic.NConfig.Static.NLogic.Jewel.MaxPageCount));
            }
            ExpansionTree[character.No] = pages;
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, ticket, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_JewelDeckExpansionPageCount);
            writer.Write(pages);
            session.Send(writer);
            return string.Format("{0} expands the jewel deck to {1} pages with ticket {2}, {3} left", character.Name, pageCount + pages, ticket.Index, Items.Total(character, ticket.Index));
        }

        /// <summary>
        /// Transforms three bag jewels of one grade for the grade's money into one jewel of the
        /// grade's sets, picked by their rates (of 100).
        /// </summary>
        private string QA_UseJewelTransform(Session session, Reader reader)
        {
            Character character = session.Character;
            List<Item> materials = new List<Item>();
            for (int i = 0; i < 3; i++)
            {
                ulong itemNo;
                reader.Read(out itemNo);
                Item item = Items.Search(character.Bag, itemNo);
                if (null == item || materials.Contains(item) || false == gradeTree.ContainsKey(item.Index))
                {
                    return session.Refuse(Code.QA_UseJewelTransform, World.ErrorUnknown, "no jewel " + itemNo + " to transform");
                }
                materials.Add(item);
            }
            string grade = gradeTree[materials[0].Index];
            if (materials.Exists(item => gradeTree[item.Index] != grade) || false == transformCostTree.ContainsKey(grade))
            {
                return session.Refuse(Code.QA_UseJewelTransform, World.ErrorUnknown, "no three jewels of one grade to transform");
            }
            if (character.Money < transformCostTree[grade])
            {
                return session.Refuse(Code.QA_UseJewelTransform, World.ErrorUnknown, string.Format("the transform costs {0}, money {1}", transformCostTree[grade], character.Money));
            }
            int roll = random.Next(100);
            int index = transformSetTree[grade][transformSetTree[grade].Count - 1][1];
            foreach (int[] set in transformSetTree[grade])
            {
                roll -= set[0];
                if (roll < 0)
                {
                    index = set[1];
                    break;
                }
            }
            Items.Transaction transaction = new Items.Transaction(character);
            foreach (Item item in materials)
            {
                Items.Take(character, item, 1, transaction);
            }
            Item result = Items.NewItem(server.World, (ushort)index, 1);
            transaction.Create(result);
            character.Bag.Add(result);
            transaction.InsertIntoBag();
            character.Money -= transformCostTree[grade];
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseJewelTransform);
            writer.Write(result.No);
            session.Send(writer);
            return string.Format("{0} transforms three grade {1} jewels for {2} into {3}, money {4}", character.Name, grade, transformCostTree[grade], result.Index, character.Money);
        }

        /// <summary>
        /// Combines a base jewel with two bag jewels of its row for its combine's money: by the
        /// rate the three become one jewel of the result row; else the materials are lost and the
        /// base stays. The client is told the jewel it holds after it.
        /// </summary>
        private string QA_UseJewelCombine(Session session, Reader reader)
        {
            ulong baseNo, materialNo1, materialNo2;
            reader.Read(out baseNo);
            reader.Read(out materialNo1);
            reader.Read(out materialNo2);
            Character character = session.Character;
            Item baseItem = Items.Search(character.Bag, baseNo);
            Item material1 = Items.Search(character.Bag, materialNo1);
            Item material2 = Items.Search(character.Bag, materialNo2);
            if (null == baseItem || null == material1 || null == material2 || material1 == material2 || baseItem == material1 || baseItem == material2
                || false == combineTree.ContainsKey(baseItem.Index) || material1.Index != baseItem.Index || material2.Index != baseItem.Index)
            {
                return session.Refuse(Code.QA_UseJewelCombine, World.ErrorUnknown, "no three jewels of one row to combine");
            }
            int[] combine = combineTree[baseItem.Index];
            if (character.Money < combine[0])
            {
                return session.Refuse(Code.QA_UseJewelCombine, World.ErrorUnknown, string.Format("the combine costs {0}, money {1}", combine[0], character.Money));
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, material1, 1, transaction);
            Items.Take(character, material2, 1, transaction);
            bool success = random.Next(100) < combine[1];
            Item result = baseItem;
            if (success)
            {
                Items.Take(character, baseItem, 1, transaction);
                result = Items.NewItem(server.World, (ushort)combine[2], 1);
                transaction.Create(result);
                character.Bag.Add(result);
                transaction.InsertIntoBag();
            }
            character.Money -= combine[0];
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseJewelCombine);
            writer.Write(result.No);
            writer.Write(success);
            session.Send(writer);
            return string.Format("{0} combines three {1} for {2}: {3}, money {4}", character.Name, baseItem.Index, combine[0], success ? "it becomes " + result.Index : "it fails", character.Money);
        }

        /// <summary>
        /// Puts a bag jewel into an empty slot of one of the deck's pages.
        /// </summary>
        private string QA_MoveFromBagToJewelDeck(Session session, Reader reader)
        {
            ulong itemNo;
            byte page, slot;
            reader.Read(out itemNo);
            reader.Read(out page);
            reader.Read(out slot);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo);
            if (null == item || false == jewelSet.Contains(item.Index))
            {
                return session.Refuse(Code.QA_MoveFromBagToJewelDeck, World.ErrorUnknown, "no jewel " + itemNo + " in the bag");
            }
            if (false == DeckTree.ContainsKey(character.No))
            {
                DeckTree[character.No] = new Dictionary<int, Item>();
            }
            Dictionary<int, Item> deck = DeckTree[character.No];
            int key = page * slotCount + slot;
            if (page >= pageCount + expansion(character) || slot >= slotCount || deck.ContainsKey(key))
            {
                return session.Refuse(Code.QA_MoveFromBagToJewelDeck, World.ErrorUnknown, string.Format("no empty slot {0} on page {1}", slot, page));
            }
            character.Bag.Remove(item);
            deck[key] = item;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.RemoveFromBag(item);
            transaction.InsertIntoJewelDeck(page, slot);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_MoveFromBagToJewelDeck);
            writer.Write(page);
            writer.Write(slot);
            session.Send(writer);
            return string.Format("{0} puts jewel {1} in slot {2} of jewel page {3}", character.Name, item.Index, slot, page);
        }

        /// <summary>
        /// Takes the jewel of a deck slot back into the bag for its row's detach money: the slot is
        /// emptied, the jewel made anew in the bag (the client drops the slot's own copy).
        /// </summary>
        private string QA_MoveFromJewelDeckToBag(Session session, Reader reader)
        {
            byte page, slot;
            reader.Read(out page);
            reader.Read(out slot);
            Character character = session.Character;
            Dictionary<int, Item> deck;
            Item item = null;
            int key = page * slotCount + slot;
            if (false == DeckTree.TryGetValue(character.No, out deck) || false == deck.TryGetValue(key, out item))
            {
                return session.Refuse(Code.QA_MoveFromJewelDeckToBag, World.ErrorUnknown, string.Format("no jewel in slot {0} of jewel page {1}", slot, page));
            }
            int cost = detachCostTree[item.Index];
            if (character.Money < cost)
            {
                return session.Refuse(Code.QA_MoveFromJewelDeckToBag, World.ErrorUnknown, string.Format("the detach costs {0}, money {1}", cost, character.Money));
            }
            if (false == Items.Fits(character, item.Index, 1))
            {
                return session.Refuse(Code.QA_MoveFromJewelDeckToBag, World.ErrorUnknown, "the bag is full");
            }
            deck.Remove(key);
            character.Bag.Add(item);
            character.Money -= cost;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.RemoveFromJewelDeck(page, slot);
            transaction.Create(item);
            transaction.InsertIntoBag();
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_MoveFromJewelDeckToBag);
            writer.Write(page);
            writer.Write(slot);
            session.Send(writer);
            return string.Format("{0} takes jewel {1} from slot {2} of jewel page {3} for {4}, money {5}", character.Name, item.Index, slot, page, cost, character.Money);
        }
    }
}
