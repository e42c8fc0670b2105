// Stands in for the game server's item part (Logic.NProtocol.NState.NRun.NItem): the item rows it
// reads from the client's own tables (Resources/Table/Item.csv, Parts.csv, Bag.csv), a new
// character's starting items, and the changes of a character's bag, suit and storage, sent as the
// steps of NJoin.SN_Transaction in the order its handler reads them.
using System;
using System.Collections.Generic;
using System.IO;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;

namespace GameServer.Parts
{
    public class Items : IPart
    {
        /// <summary>
        /// One row of the item table, as much of it as the server weighs.
        /// </summary>
        public class Row
        {
            public ushort Index;
            public string Code;
            public int StackCount;
            public int SellPrice;
            public string Package;
            /// <summary>
            /// The equipment's parts and how many slots of it the suit has; empty for other items.
            /// </summary>
            public string Parts;
            public int PartsCount;
            public int Level;
            public int Health;
            public int Mana;
            /// <summary>
            /// A pet's start level and food row, a food's experience.
            /// </summary>
            public bool Pet;
            public string PetDummy;
            public int PetLevel;
            public string PetFood;
            public int PetFeedExp;

            public bool Equip
            {
                get { return false == string.IsNullOrEmpty(Parts); }
            }
        }

        /// <summary>
        /// A new character's items: two swords, a cap, two rings, potions (one kind above its
        /// level) and shells, and its
        /// money.
        /// </summary>
        public static readonly ushort[][] StartItems = new ushort[][]
        {
            new ushort[] { 23101, 1 },
            new ushort[] { 23102, 1 },
            new ushort[] { 23103, 1 },
            new ushort[] { 23104, 1 },
            new ushort[] { 23104, 1 },
            new ushort[] { 23110, 10 },
            new ushort[] { 23111, 5 },
            new ushort[] { 23112, 2 },
            new ushort[] { 23120, 3 },
        };
        public const long StartMoney = 1000;

        public static Dictionary<ushort, Row> RowTree = new Dictionary<ushort, Row>();

        private Server server;
        private World world;

        public void Register(Server server)
        {
            this.server = server;
            world = server.World;
            load();
            server.Game(Code.CQ_MoveFromBagToSuit, CQ_MoveFromBagToSuit);
            server.Game(Code.CQ_MoveFromSuitToBag, CQ_MoveFromSuitToBag);
            server.Game(Code.CQ_SellItems, CQ_SellItems);
            server.Game(Code.QA_DropItem, QA_DropItem);
            server.Game(Code.CQ_UsePotion, CQ_UsePotion);
            server.Game(Code.CQ_SetQuickSlot, CQ_SetQuickSlot);
        }

        /// <summary>
        /// Each character's item quick slots: the item row registered in each slot.
        /// </summary>
        public static Dictionary<long, Dictionary<byte, ushort>> QuickSlotTree = new Dictionary<long, Dictionary<byte, ushort>>();

        /// <summary>
        /// Registers an item row that the bag holds in a quick slot.
        /// </summary>
        private string CQ_SetQuickSlot(Session session, Reader reader)
        {
            byte slot;
            ushort index;
            reader.Read(out slot);
            reader.Read(out index);
            Character character = session.Character;
            if (0 == Total(character, index))
            {
                return session.Refuse(Code.SA_SetQuickSlot, World.ErrorUnknown, "no item " + index + " in the bag");
            }
            if (false == QuickSlotTree.ContainsKey(character.No))
            {
                QuickSlotTree[character.No] = new Dictionary<byte, ushort>();
            }
            QuickSlotTree[character.No][slot] = index;
            Writer writer = Session.Ack(Code.SA_SetQuickSlot);
            writer.Write(slot);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} puts {1} in quick slot {2}", character.Name, index, slot);
        }

        /// <summary>
        /// Drinks one of a bag potion of the character's level: health and mana rise by the row's
        /// amounts, up to the world's maximum, and the client is told its new health and mana.
        /// </summary>
        private string CQ_UsePotion(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = Search(character.Bag, itemNo);
            if (null == item || (0 == RowTree[item.Index].Health && 0 == RowTree[item.Index].Mana))
            {
                return session.Refuse(Code.SA_UsePotion, World.ErrorUnknown, "no such potion " + itemNo);
            }
            Row row = RowTree[item.Index];
            if (character.Level < row.Level)
            {
                return session.Refuse(Code.SA_UsePotion, World.ErrorUnknown, "level " + character.Level + " below " + row.Level);
            }
            long health = character.Health;
            character.Health = Math.Min(world.StartHealth, character.Health + row.Health);
            character.Mana = Math.Min(world.StartMana, character.Mana + row.Mana);
            Transaction transaction = new Transaction(character);
            Take(character, item, 1, transaction);
            transaction.Send(session);

            Writer resource = new Writer(Logic.NProtocol.NCode.Game.Result.SN_Resource);
            resource.Write(character.Handle);
            resource.Write(character.Health);
            resource.Write(character.Mana);       // mana, mana spent
            resource.Write(0);
            resource.Write((ushort)0);            // skill point, chakra, experience, gold, timers
            resource.Write((byte)0);
            resource.Write(0L);
            resource.Write(0);
            resource.Write(0UL);
            resource.Write(0UL);
            session.Send(resource);
            session.Send(Session.Ack(Code.SA_UsePotion));
            return string.Format("{0} drinks {1}, health {2} to {3}, mana {4}", character.Name, item.Index, health, character.Health, character.Mana);
        }

        /// <summary>
        /// Throws a bag item away, all of its stack; the answer names its row.
        /// </summary>
        private string QA_DropItem(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = Search(character.Bag, itemNo);
            if (null == item)
            {
                return session.Refuse(Code.QA_DropItem, World.ErrorUnknown, "no such item " + itemNo);
            }
            Transaction transaction = new Transaction(character);
            Take(character, item, item.Count, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_DropItem);
            writer.Write((int)item.Index);
            session.Send(writer);
            return string.Format("{0} dropped {1} x{2}", character.Name, item.Index, item.Count);
        }

        /// <summary>
        /// Sells the picked bag items (each with the count picked) for their rows' sell price.
        /// </summary>
        private string CQ_SellItems(Session session, Reader reader)
        {
            ushort count;
            reader.Read(out count);
            List<KeyValuePair<Item, int>> pairs = new List<KeyValuePair<Item, int>>();
            Character character = session.Character;
            for (int i = 0; i < count; i++)
            {
                ulong itemNo;
                int stackCount;
                reader.Read(out itemNo);
                reader.Read(out stackCount);
                Item item = Search(character.Bag, itemNo);
                if (null == item || stackCount < 1 || stackCount > item.Count)
                {
                    return session.Refuse(Code.SA_SellItems, World.ErrorUnknown, "no " + stackCount + " of item " + itemNo + " to sell");
                }
                pairs.Add(new KeyValuePair<Item, int>(item, stackCount));
            }
            Transaction transaction = new Transaction(character);
            long price = 0;
            foreach (KeyValuePair<Item, int> pair in pairs)
            {
                price += (long)RowTree[pair.Key.Index].SellPrice * pair.Value;
                Take(character, pair.Key, pair.Value, transaction);
            }
            character.Money += price;
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_SellItems));
            return string.Format("{0} sold {1} items for {2}, money {3}", character.Name, pairs.Count, price, character.Money);
        }

        /// <summary>
        /// Puts on a bag equipment in that slot of its parts; what was worn there goes to the bag.
        /// </summary>
        private string CQ_MoveFromBagToSuit(Session session, Reader reader)
        {
            ulong itemNo;
            byte offset;
            reader.Read(out itemNo);
            reader.Read(out offset);

            Character character = session.Character;
            Item item = Search(character.Bag, itemNo);
            if (null == item || false == RowTree[item.Index].Equip || offset >= RowTree[item.Index].PartsCount)
            {
                return session.Refuse(Code.SA_MoveFromBagToSuit, World.ErrorUnknown, "no such equipment " + itemNo + " for slot " + offset);
            }
            Transaction transaction = new Transaction(character);
            Item worn = character.Suit.Find(each => each.Offset == offset && RowTree.ContainsKey(each.Index) && RowTree[each.Index].Parts == RowTree[item.Index].Parts);
            if (null != worn)
            {
                character.Suit.Remove(worn);
                transaction.RemoveFromSuit(worn);
                transaction.InsertIntoClipboard();
            }
            character.Bag.Remove(item);
            transaction.RemoveFromBag(item);
            item.Offset = offset;
            character.Suit.Add(item);
            transaction.InsertIntoSuit(offset);
            if (null != worn)
            {
                transaction.RemoveFromClipboard();
                character.Bag.Add(worn);
                transaction.InsertIntoBag();
            }
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_MoveFromBagToSuit));
            return string.Format("{0} wears {1} in {2} slot {3}{4}", character.Name, item.Index, RowTree[item.Index].Parts, offset, null == worn ? string.Empty : ", " + worn.Index + " back to the bag");
        }

        /// <summary>
        /// Takes off a worn equipment into the bag, if the bag has a free slot.
        /// </summary>
        private string CQ_MoveFromSuitToBag(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);

            Character character = session.Character;
            Item item = Search(character.Suit, itemNo);
            if (null == item)
            {
                return session.Refuse(Code.SA_MoveFromSuitToBag, World.ErrorUnknown, "no such worn item " + itemNo);
            }
            if (character.Bag.Count >= character.BagSize)
            {
                return session.Refuse(Code.SA_MoveFromSuitToBag, World.ErrorUnknown, "bag full");
            }
            Transaction transaction = new Transaction(character);
            character.Suit.Remove(item);
            transaction.RemoveFromSuit(item);
            character.Bag.Add(item);
            transaction.InsertIntoBag();
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_MoveFromSuitToBag));
            return string.Format("{0} takes off {1} into the bag", character.Name, item.Index);
        }

        private static List<Dictionary<string, string>> sheet(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Table", name);
            return new List<Dictionary<string, string>>(new Swift.Infra.NSheet.Table(File.ReadAllText(path)).DataSet.Values);
        }

        private static int number(Dictionary<string, string> row, string column)
        {
            string value;
            return (row.TryGetValue(column, out value) && 0 < value.Length) ? int.Parse(value) : 0;
        }

        private static void load()
        {
            Dictionary<string, int> partsTree = new Dictionary<string, int>();
            foreach (Dictionary<string, string> row in sheet("Parts.csv"))
            {
                partsTree[row["Code"]] = number(row, "Count");
            }
            foreach (Dictionary<string, string> row in sheet("Item.csv"))
            {
                Row item = new Row();
                item.Index = (ushort)number(row, "Index");
                item.Code = row["Code"];
                item.StackCount = number(row, "StackCount");
                item.SellPrice = number(row, "SellPrice");
                item.Package = row["Package"];
                string parts;
                item.Parts = row.TryGetValue("Equip.Parts", out parts) ? parts : string.Empty;
                item.PartsCount = item.Equip ? partsTree[item.Parts] : 0;
                item.Level = item.Equip ? number(row, "Equip.Level") : number(row, "Potion.Level");
                item.Health = number(row, "Potion.Health");
                item.Mana = number(row, "Potion.Mana");
                string dummy;
                item.Pet = row.TryGetValue("Pet.DummyCode", out dummy) && 0 < dummy.Length;
                item.PetDummy = dummy;
                item.PetLevel = number(row, "Pet.StartLevel");
                item.PetFood = item.Pet ? row["Pet.FeedItemCode"] : string.Empty;
                item.PetFeedExp = number(row, "PetFeed.Exp");
                RowTree[item.Index] = item;
            }
        }

        /// <summary>
        /// A new item of that row (not yet anyone's).
        /// </summary>
        public static Item NewItem(World world, ushort index, int count)
        {
            Item item = new Item();
            item.No = world.NewItemNo();
            item.Index = index;
            item.Kind = RowTree[index].Equip ? Item.EKind.Equip : Item.EKind.Normal;
            item.Count = count;
            if (RowTree[index].Pet)
            {
                item.Kind = Item.EKind.Pet;
                item.PetLevel = (ushort)RowTree[index].PetLevel;
            }
            Potential.Give(item);
            return item;
        }

        /// <summary>
        /// What a character is created with (Join's QA_CreateCharacter): its bag of the world's
        /// first size, the starting items and money.
        /// </summary>
        public static void Start(World world, Character character)
        {
            character.BagIndex = world.BagIndex;
            character.BagSize = world.BagSize;
            character.Money = StartMoney;
            foreach (ushort[] start in StartItems)
            {
                character.Bag.Add(NewItem(world, start[0], start[1]));
            }
        }

        /// <summary>
        /// The steps of one SN_Transaction (SN_TransactionContext.EType), each a type byte and its
        /// values. The client holds at most one item between a remove or create step and the
        /// insert or destroy step after it.
        /// </summary>
        public class Transaction
        {
            private enum EType : byte
            {
                Create,
                Destroy,
                Stack,
                Unstack,
                InsertIntoBag,
                RemoveFromBag,
                InsertIntoSuit,
                RemoveFromSuit,
                InsertIntoClipboard,
                RemoveFromClipboard,
                SetMoney,
                SetCash,
                AddExperience,
                InsertIntoStorage,
                RemoveFromStorage,
                SetStorageMoney,
                InsertIntoPetDeck,
                RemoveFromPetDeck,
                UnstackStorage,
                StackStorage,
                DestroyStorage,
                SetGoldLeaf,
                Period,
                InsertIntoJewelDeck,
            }

            private Writer writer = new Writer(Logic.NProtocol.NCode.Game.Join.SN_Transaction);
            private long ownerNo;

            public Transaction(Character character)
            {
                ownerNo = character.No;
            }

            public bool Empty { get; private set; } = true;

            private Writer step(EType type)
            {
                Empty = false;
                writer.Write((byte)type);
                return writer;
            }

            public void Create(Item item)
            {
                item.Write(step(EType.Create), ownerNo);
            }

            public void Destroy()
            {
                step(EType.Destroy);
            }

            /// <summary>
            /// The item's new stack count and the bag's total of its row.
            /// </summary>
            public void Stack(Item item, int total)
            {
                step(EType.Stack).Write(item.No);
                writer.Write(item.Count);
                writer.Write(total);
            }

            /// <summary>
            /// The count taken off the item and the bag's total of its row after it.
            /// </summary>
            public void Unstack(Item item, int count, int total)
            {
                step(EType.Unstack).Write(item.No);
                writer.Write(count);
                writer.Write(total);
            }

            public void InsertIntoBag()
            {
                step(EType.InsertIntoBag).Write(0);
                writer.Write(ownerNo);
            }

            public void RemoveFromBag(Item item)
            {
                step(EType.RemoveFromBag).Write(item.No);
            }

            public void InsertIntoSuit(byte offset)
            {
                step(EType.InsertIntoSuit).Write(offset);
                writer.Write(0);
                writer.Write(ownerNo);
            }

            public void RemoveFromSuit(Item item)
            {
                step(EType.RemoveFromSuit).Write(item.No);
            }

            public void InsertIntoClipboard()
            {
                step(EType.InsertIntoClipboard);
            }

            public void RemoveFromClipboard()
            {
                step(EType.RemoveFromClipboard);
            }

            public void SetMoney(long money)
            {
                step(EType.SetMoney).Write(money);
            }

            public void SetCash(long cash)
            {
                step(EType.SetCash).Write(cash);
            }

            public void InsertIntoStorage()
            {
                step(EType.InsertIntoStorage);
            }

            public void RemoveFromStorage(Item item)
            {
                step(EType.RemoveFromStorage).Write(item.No);
            }

            public void SetStorageMoney(long money)
            {
                step(EType.SetStorageMoney).Write(money);
            }

            public void InsertIntoPetDeck(byte offset)
            {
                step(EType.InsertIntoPetDeck).Write(offset);
            }

            public void RemoveFromPetDeck(byte offset)
            {
                step(EType.RemoveFromPetDeck).Write(offset);
            }

            public void InsertIntoJewelDeck(byte page, byte slot)
            {
                step(EType.InsertIntoJewelDeck).Write(page);
                writer.Write(slot);
            }

            public void Send(Session session)
            {
                if (false == Empty)
                {
                    session.Send(writer);
                }
            }
        }

        /// <summary>
        /// The bag's total count of one row.
        /// </summary>
        public static int Total(Character character, ushort index)
        {
            int total = 0;
            foreach (Item item in character.Bag)
            {
                if (item.Index == index)
                {
                    total += item.Count;
                }
            }
            return total;
        }

        /// <summary>
        /// Whether count of that row fits into the bag: onto the stacks of its row that have room,
        /// the rest into free slots.
        /// </summary>
        public static bool Fits(Character character, ushort index, int count)
        {
            Row row = RowTree[index];
            int room = 0;
            foreach (Item item in character.Bag)
            {
                if (item.Index == index && Item.EKind.Normal == item.Kind)
                {
                    room += row.StackCount - item.Count;
                }
            }
            int slots = (Math.Max(0, count - room) + row.StackCount - 1) / row.StackCount;
            return character.Bag.Count + slots <= character.BagSize;
        }

        /// <summary>
        /// Puts count of that row into the bag (it must fit), filling the stacks of its row first.
        /// </summary>
        public static void Put(World world, Character character, ushort index, int count, Transaction transaction)
        {
            Row row = RowTree[index];
            foreach (Item item in character.Bag)
            {
                if (0 == count)
                {
                    return;
                }
                if (item.Index != index || Item.EKind.Normal != item.Kind || item.Count >= row.StackCount)
                {
                    continue;
                }
                int add = Math.Min(count, row.StackCount - item.Count);
                item.Count += add;
                count -= add;
                transaction.Stack(item, Total(character, index));
            }
            while (0 < count)
            {
                Item item = NewItem(world, index, Math.Min(count, row.StackCount));
                count -= item.Count;
                transaction.Create(item);
                character.Bag.Add(item);
                transaction.InsertIntoBag();
            }
        }

        /// <summary>
        /// Takes count off a bag item: the whole item leaves the bag and is destroyed, or its stack
        /// shrinks.
        /// </summary>
        public static void Take(Character character, Item item, int count, Transaction transaction)
        {
            if (count >= item.Count)
            {
                character.Bag.Remove(item);
                transaction.RemoveFromBag(item);
                transaction.Destroy();
                return;
            }
            item.Count -= count;
            transaction.Unstack(item, count, Total(character, item.Index));
        }

        public static Item Search(List<Item> list, ulong itemNo)
        {
            return list.Find(item => item.No == itemNo);
        }
    }
}
