// Stands in for the game server's item part (Logic.NProtocol.NState.NRun.NItem): the item rows it
// reads from the client's own tables (Resources/Table/Item.csv, Parts.csv, Bag.csv), a new
// character's starting items, a character's storage (read, stored into, taken out of, its money),
// its bag's expansion for cristals, a warp scroll's warp, a return scroll's return, an auto hunt potion's charge, a buff
// potion's buff (and its cancel), the bag, storage and character slot tickets, money pouches, growth potions, panaceas (their debuffs cleared), package
// and choice boxes, name plates (the name tag shown) and elite dungeon tickets, an elixir's health and mana, a skill potion's bonus skill points (kept for the field entry), the item quick slots set and cleared, and the changes of a character's bag, suit and storage, sent as the steps of
// NJoin.SN_Transaction in the order its handler reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            /// <summary>
            /// An equipment's options (its Equip.Option columns) by the Option sheet's index.
            /// </summary>
            public SortedDictionary<short, int> Options = new SortedDictionary<short, int>();
            /// <summary>
            /// Bound as it enters the bag (Bind.Bag), and its unbinds (KarmaScissorsCount.MaxCount).
            /// </summary>
            public bool BindBag;
            public int KarmaScissorsMax;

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
            server.Game(Code.CQ_ClearQuickSlot, CQ_ClearQuickSlot);
            server.Game(Code.QA_ReadStorage, QA_ReadStorage);
            server.Game(Code.CQ_MoveFromBagToStorage, CQ_MoveFromBagToStorage);
            server.Game(Code.CQ_MoveFromStorageToBag, CQ_MoveFromStorageToBag);
            server.Game(Code.QA_ExpandBag, QA_ExpandBag);
            server.Game(Code.CQ_ExpandStorage, CQ_ExpandStorage);
            server.Game(Code.CQ_DepositMoney, CQ_DepositMoney);
            server.Game(Code.CQ_WithdrawalMoney, CQ_WithdrawalMoney);
            server.Game(Code.CQ_UseWarp, CQ_UseWarp);
            server.Game(Code.CQ_UseReturn, CQ_UseReturn);
            server.Game(Code.QA_AutoHuntPotion, QA_AutoHuntPotion);
            server.Game(Code.CQ_UseBuffPotion, CQ_UseBuffPotion);
            server.OnAfter((session, code) => endPotionBuffs(session));
            server.Game(Code.CQ_BuffCancel, CQ_BuffCancel);
            server.Game(Code.QA_UseExpandBagTicket, QA_UseExpandBagTicket);
            server.Game(Code.QA_UseExpandStorageTicket, QA_UseExpandStorageTicket);
            server.Game(Code.QA_UseRandomMoney, QA_UseRandomMoney);
            server.Game(Code.QA_OpenBoxPackage, QA_OpenBoxPackage);
            server.Game(Code.QA_UseGrowthPotion, QA_UseGrowthPotion);
            server.Game(Code.QA_UseAddCharSlot, QA_UseAddCharSlot);
            server.Game(Code.QA_UseClearDebuff, QA_UseClearDebuff);
            server.Game(Code.QA_OpenBoxChoice, QA_OpenBoxChoice);
            server.Game(Code.QA_UseNamePlate, QA_UseNamePlate);
            server.Game(Code.QA_UseTicket, QA_UseTicket);
            server.Game(Code.QA_UseElixir, QA_UseElixir);
            server.Game(Code.QA_UseSkillPotion, QA_UseSkillPotion);
        }

        /// <summary>
        /// Opens a choice box (an Item row of Box.UseChoice, at its Box.Level): the items picked
        /// (by their order in its PackageItems row, exactly Box.ChoiceCount of them) go into the
        /// bag, if it has the slots for them once the box is spent.
        /// </summary>
        private string QA_OpenBoxChoice(Session session, Reader reader)
        {
            ulong itemNo;
            byte count;
            reader.Read(out itemNo);
            reader.Read(out count);
            Dictionary<byte, ushort> picks = new Dictionary<byte, ushort>();
            for (int i = 0; i < count; i++)
            {
                byte order;
                ushort index;
                reader.Read(out order);
                reader.Read(out index);
                picks[order] = index;
            }
            Character character = session.Character;
            Item box = Search(character.Bag, itemNo);
            Dictionary<string, string> row = null == box ? null : sheet("Item.csv").Find(each => number(each, "Index") == box.Index && "true" == each["Box.UseChoice"]);
            if (null == row || character.Level < number(row, "Box.Level") || picks.Count != number(row, "Box.ChoiceCount"))
            {
                return session.Refuse(Code.QA_OpenBoxChoice, World.ErrorUnknown, "no choice box " + itemNo + " of level " + character.Level + " for " + picks.Count + " picks");
            }
            Dictionary<string, string> package = sheet("PackageItems.csv").Find(each => each["Code"] == row["Box.PackageItems"]);
            List<KeyValuePair<ushort, int>> items = new List<KeyValuePair<ushort, int>>();
            int slots = 1 == box.Count ? -1 : 0;
            foreach (KeyValuePair<byte, ushort> pick in picks)
            {
                string code;
                Row item = package.TryGetValue("Items[" + pick.Key + "].ItemCode", out code) ? new List<Row>(RowTree.Values).Find(each => each.Code == code) : null;
                if (null == item || item.Index != pick.Value)
                {
                    return session.Refuse(Code.QA_OpenBoxChoice, World.ErrorUnknown, "no item " + pick.Value + " at " + pick.Key + " of " + row["Box.PackageItems"]);
                }
                int stack = number(package, "Items[" + pick.Key + "].StackCount");
                int room = character.Bag.FindAll(each => each.Index == item.Index && Item.EKind.Normal == each.Kind).Sum(each => item.StackCount - each.Count);
                slots += (Math.Max(0, stack - room) + item.StackCount - 1) / item.StackCount;
                items.Add(new KeyValuePair<ushort, int>(item.Index, stack));
            }
            if (character.Bag.Count + slots > character.BagSize)
            {
                return session.Refuse(Code.QA_OpenBoxChoice, World.ErrorUnknown, "the bag lacks " + (character.Bag.Count + slots - character.BagSize) + " slots");
            }
            Transaction transaction = new Transaction(character);
            Take(character, box, 1, transaction);
            foreach (KeyValuePair<ushort, int> item in items)
            {
                Put(world, character, item.Key, item.Value, transaction);
            }
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_OpenBoxChoice));
            return string.Format("{0} opens {1}, picking {2}", character.Name, box.Index, string.Join(", ", items.Select(item => item.Key + " x" + item.Value)));
        }

        /// <summary>
        /// Spends a character slot ticket (an Item row of AddCharSlot) for one more character slot
        /// of the account, up to the lobby's maximum; the new count follows the ack
        /// (NUser.SN_ChangeCharSlot).
        /// </summary>
        private string QA_UseAddCharSlot(Session session, Reader reader)
        {
            long itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Account account = session.Account;
            Item ticket = Search(character.Bag, (ulong)itemNo);
            if (null == ticket || false == sheet("Item.csv").Exists(row => number(row, "Index") == ticket.Index && "true" == row["AddCharSlot"]))
            {
                return session.Refuse(Code.QA_UseAddCharSlot, World.ErrorUnknown, "no character slot ticket " + itemNo + " in the bag");
            }
            if (account.SlotCount >= Logic.NConfig.Static.NLogic.Lobby.MaxCharacterSlotCount)
            {
                return session.Refuse(Code.QA_UseAddCharSlot, World.ErrorUnknown, "already " + account.SlotCount + " slots");
            }
            account.SlotCount++;
            Transaction transaction = new Transaction(character);
            Take(character, ticket, 1, transaction);
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_UseAddCharSlot));
            Writer slot = new Writer(Logic.NProtocol.NCode.Game.User.SN_ChangeCharSlot);
            slot.Write(account.SlotCount);
            session.Send(slot);
            return string.Format("{0} adds a character slot with ticket {1}: {2} slots, {3} left", character.Name, ticket.Index, account.SlotCount, Total(character, ticket.Index));
        }

        /// <summary>
        /// Drinks a growth potion (an Item row of GrowthPotion levels) at a level between its
        /// MinLevel and MaxLevel: the character rises by its AddLevel, up to the Level sheet's
        /// last level, and is told its new level (Result.SN_Level).
        /// </summary>
        private string QA_UseGrowthPotion(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item potion = Search(character.Bag, itemNo);
            Dictionary<string, string> row = null == potion ? null : sheet("Item.csv").Find(each => number(each, "Index") == potion.Index && 0 < each["GrowthPotion.AddLevel"].Length);
            if (null == row || character.Level < number(row, "GrowthPotion.MinLevel") || character.Level > number(row, "GrowthPotion.MaxLevel"))
            {
                return session.Refuse(Code.QA_UseGrowthPotion, World.ErrorUnknown, "no growth potion " + itemNo + " for level " + character.Level);
            }
            int from = character.Level;
            character.Level = (ushort)Math.Min(character.Level + number(row, "GrowthPotion.AddLevel"), sheet("Level.csv").Max(each => number(each, "Index")));
            character.Experience = 0;
            Transaction transaction = new Transaction(character);
            Take(character, potion, 1, transaction);
            transaction.Send(session);
            Writer level = new Writer(Logic.NProtocol.NCode.Game.Result.SN_Level);
            level.Write(character.Level);
            level.Write(0);
            level.Write(character.Experience);
            session.Send(level);
            session.Send(Session.Ack(Code.QA_UseGrowthPotion));
            return string.Format("{0} drinks {1}: level {2} to {3}, {4} left", character.Name, potion.Index, from, character.Level, Total(character, potion.Index));
        }

        /// <summary>
        /// Opens a package box (an Item row of Box.PackageItems without Box.UseChoice, at its
        /// Box.Level): every item of its PackageItems row goes into the bag, if the bag has the
        /// slots for them once the box is spent.
        /// </summary>
        private string QA_OpenBoxPackage(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item box = Search(character.Bag, itemNo);
            Dictionary<string, string> row = null == box ? null : sheet("Item.csv").Find(each => number(each, "Index") == box.Index && 0 < each["Box.PackageItems"].Length && "true" != each["Box.UseChoice"]);
            if (null == row || character.Level < number(row, "Box.Level"))
            {
                return session.Refuse(Code.QA_OpenBoxPackage, World.ErrorUnknown, "no package box " + itemNo + " of level " + character.Level + " in the bag");
            }
            Dictionary<string, string> package = sheet("PackageItems.csv").Find(each => each["Code"] == row["Box.PackageItems"]);
            List<KeyValuePair<ushort, int>> items = new List<KeyValuePair<ushort, int>>();
            int slots = 1 == box.Count ? -1 : 0;
            for (int i = 0; package.ContainsKey("Items[" + i + "].ItemCode"); i++)
            {
                string code = package["Items[" + i + "].ItemCode"];
                Row item = new List<Row>(RowTree.Values).Find(each => each.Code == code);
                int count = number(package, "Items[" + i + "].StackCount");
                int room = character.Bag.FindAll(each => each.Index == item.Index && Item.EKind.Normal == each.Kind).Sum(each => item.StackCount - each.Count);
                slots += (Math.Max(0, count - room) + item.StackCount - 1) / item.StackCount;
                items.Add(new KeyValuePair<ushort, int>(item.Index, count));
            }
            if (character.Bag.Count + slots > character.BagSize)
            {
                return session.Refuse(Code.QA_OpenBoxPackage, World.ErrorUnknown, "the bag lacks " + (character.Bag.Count + slots - character.BagSize) + " slots");
            }
            Transaction transaction = new Transaction(character);
            Take(character, box, 1, transaction);
            foreach (KeyValuePair<ushort, int> item in items)
            {
                Put(world, character, item.Key, item.Value, transaction);
            }
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_OpenBoxPackage));
            return string.Format("{0} opens {1}: {2}", character.Name, box.Index, string.Join(", ", items.Select(item => item.Key + " x" + item.Value)));
        }

        private Random moneyRandom = new Random();

        /// <summary>
        /// Opens a money pouch (an Item row of RandomMoney.Use): one of its row's sets is drawn by
        /// its percent and its money goes into the bag; money that would pass the bag's limit of
        /// the character's level (Level.csv's AssetLimit.Bag.Metho) is refused with the row's
        /// smallest and largest amounts and the limit.
        /// </summary>
        private string QA_UseRandomMoney(Session session, Reader reader)
        {
            long itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item pouch = Search(character.Bag, (ulong)itemNo);
            Dictionary<string, string> row = null == pouch ? null : sheet("Item.csv").Find(each => number(each, "Index") == pouch.Index && "true" == each["RandomMoney.Use"]);
            if (null == row)
            {
                return session.Refuse(Code.QA_UseRandomMoney, World.ErrorUnknown, "no money pouch " + itemNo + " in the bag");
            }
            List<KeyValuePair<int, long>> sets = new List<KeyValuePair<int, long>>();
            for (int i = 0; row.ContainsKey("RandomMoney.Sets[" + i + "].Percent"); i++)
            {
                if (0 < number(row, "RandomMoney.Sets[" + i + "].Percent"))
                    sets.Add(new KeyValuePair<int, long>(number(row, "RandomMoney.Sets[" + i + "].Percent"), long.Parse(row["RandomMoney.Sets[" + i + "].Money"])));
            }
            int draw = moneyRandom.Next(sets.Sum(set => set.Key));
            KeyValuePair<int, long> drawn = sets.First(set => (draw -= set.Key) < 0);
            long limit = long.Parse(sheet("Level.csv").Find(each => number(each, "Index") == character.Level)["AssetLimit.Bag.Metho"]);
            if (character.Money + drawn.Value > limit)
            {
                Writer fail = new Writer(Code.QA_UseRandomMoney);
                fail.Write((byte)Logic.NProtocol.Code.Ack.EResult.ServerError);
                fail.Write(World.ErrorUnknown);
                fail.Write(sets.Min(set => set.Value));
                fail.Write(sets.Max(set => set.Value));
                fail.Write(limit);
                session.Send(fail);
                return string.Format("refused, {0}'s money {1} and {2} pass the bag's limit {3}", character.Name, character.Money, drawn.Value, limit);
            }
            character.Money += drawn.Value;
            Transaction transaction = new Transaction(character);
            Take(character, pouch, 1, transaction);
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseRandomMoney);
            writer.Write((int)pouch.Index);
            writer.Write(drawn.Value);
            session.Send(writer);
            return string.Format("{0} opens {1}: money {2}, money {3}", character.Name, pouch.Index, drawn.Value, character.Money);
        }

        /// <summary>
        /// Expands the storage to the storage table's next row, at its level, for one storage
        /// ticket (an Item row of AddStorageSlot) instead of cristals.
        /// </summary>
        private string QA_UseExpandStorageTicket(Session session, Reader reader)
        {
            ushort index;
            long itemNo;
            reader.Read(out index);
            reader.Read(out itemNo);
            Character character = session.Character;
            Item ticket = Search(character.Bag, (ulong)itemNo);
            if (null == ticket || false == sheet("Item.csv").Exists(row => number(row, "Index") == ticket.Index && "true" == row["AddStorageSlot"]))
            {
                return session.Refuse(Code.QA_UseExpandStorageTicket, World.ErrorUnknown, "no storage ticket " + itemNo + " in the bag");
            }
            List<Dictionary<string, string>> rows = sheet("Storage.csv");
            int at = rows.FindIndex(row => number(row, "Index") == storageIndex(character));
            if (at + 1 >= rows.Count || number(rows[at + 1], "Index") != index || character.Level < number(rows[at + 1], "Condition.Level"))
            {
                return session.Refuse(Code.QA_UseExpandStorageTicket, World.ErrorUnknown, "no storage row " + index + " for level " + character.Level + " after " + storageIndex(character));
            }
            StorageIndexTree[character.No] = index;
            Transaction transaction = new Transaction(character);
            Take(character, ticket, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseExpandStorageTicket);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} expands the storage to {1} slots with ticket {2}, {3} left", character.Name, storageSlots(character), ticket.Index, Total(character, ticket.Index));
        }

        /// <summary>
        /// Expands the bag to the bag table's next row for one bag ticket (an Item row of
        /// AddBagSlot) instead of cristals.
        /// </summary>
        private string QA_UseExpandBagTicket(Session session, Reader reader)
        {
            long itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item ticket = Search(character.Bag, (ulong)itemNo);
            if (null == ticket || false == sheet("Item.csv").Exists(row => number(row, "Index") == ticket.Index && "true" == row["AddBagSlot"]))
            {
                return session.Refuse(Code.QA_UseExpandBagTicket, World.ErrorUnknown, "no bag ticket " + itemNo + " in the bag");
            }
            List<Dictionary<string, string>> rows = sheet("Bag.csv");
            int at = rows.FindIndex(row => number(row, "Index") == character.BagIndex);
            if (at < 0 || at + 1 >= rows.Count)
            {
                return session.Refuse(Code.QA_UseExpandBagTicket, World.ErrorUnknown, "no bag row after " + character.BagIndex);
            }
            Dictionary<string, string> next = rows[at + 1];
            character.BagSize += number(next, "ExpandedSlot") - number(rows[at], "ExpandedSlot");
            character.BagIndex = (ushort)number(next, "Index");
            Transaction transaction = new Transaction(character);
            Take(character, ticket, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseExpandBagTicket);
            writer.Write(character.BagIndex);
            writer.Write(character.BagSize);
            session.Send(writer);
            return string.Format("{0} expands the bag to {1} slots with ticket {2}, {3} left", character.Name, character.BagSize, ticket.Index, Total(character, ticket.Index));
        }

        /// <summary>
        /// The money each character keeps in its storage.
        /// </summary>
        public static Dictionary<long, long> StorageMoneyTree = new Dictionary<long, long>();

        private static long storageMoney(Character character)
        {
            long money;
            return StorageMoneyTree.TryGetValue(character.No, out money) ? money : 0;
        }

        /// <summary>
        /// Moves money from the bag into the storage.
        /// </summary>
        private string CQ_DepositMoney(Session session, Reader reader)
        {
            int money;
            reader.Read(out money);
            Character character = session.Character;
            if (money < 1 || money > character.Money)
            {
                return session.Refuse(Code.SA_DepositMoney, World.ErrorUnknown, "no " + money + " in the bag");
            }
            return moveMoney(session, Code.SA_DepositMoney, money, "deposits");
        }

        /// <summary>
        /// Moves money from the storage into the bag.
        /// </summary>
        private string CQ_WithdrawalMoney(Session session, Reader reader)
        {
            int money;
            reader.Read(out money);
            Character character = session.Character;
            if (money < 1 || money > storageMoney(character))
            {
                return session.Refuse(Code.SA_WithdrawalMoney, World.ErrorUnknown, "no " + money + " in the storage");
            }
            return moveMoney(session, Code.SA_WithdrawalMoney, -money, "withdraws");
        }

        private string moveMoney(Session session, uint code, long money, string verb)
        {
            Character character = session.Character;
            character.Money -= money;
            StorageMoneyTree[character.No] = storageMoney(character) + money;
            Transaction transaction = new Transaction(character);
            transaction.SetMoney(character.Money);
            transaction.SetStorageMoney(storageMoney(character));
            transaction.Send(session);
            session.Send(Session.Ack(code));
            return string.Format("{0} {1} {2}, money {3}, storage money {4}", character.Name, verb, Math.Abs(money), character.Money, storageMoney(character));
        }

        /// <summary>
        /// Each character's row of the storage table, once expanded; the first row before.
        /// </summary>
        public static Dictionary<long, ushort> StorageIndexTree = new Dictionary<long, ushort>();

        private static ushort storageIndex(Character character)
        {
            ushort index;
            return StorageIndexTree.TryGetValue(character.No, out index) ? index : StorageIndex;
        }

        /// <summary>
        /// The storage's slots: its size and its row's expansion.
        /// </summary>
        private static int storageSlots(Character character)
        {
            return StorageSize + number(sheet("Storage.csv").Find(row => number(row, "Index") == storageIndex(character)), "ExpandedSlot");
        }

        /// <summary>
        /// Expands the storage to the storage table's next row, at its level, for its cristals.
        /// </summary>
        private string CQ_ExpandStorage(Session session, Reader reader)
        {
            ushort index;
            reader.Read(out index);
            Character character = session.Character;
            Account account = session.Account;
            List<Dictionary<string, string>> rows = sheet("Storage.csv");
            int at = rows.FindIndex(row => number(row, "Index") == storageIndex(character));
            if (at + 1 >= rows.Count || number(rows[at + 1], "Index") != index)
            {
                return session.Refuse(Code.SA_ExpandStorage, World.ErrorUnknown, "no storage row " + index + " after " + storageIndex(character));
            }
            int price = number(rows[at + 1], "Condition.Cash");
            if (character.Level < number(rows[at + 1], "Condition.Level") || account.Cash < price)
            {
                return session.Refuse(Code.SA_ExpandStorage, World.ErrorUnknown, "level " + character.Level + " or cristals " + account.Cash + " too low");
            }
            account.Cash -= price;
            StorageIndexTree[character.No] = index;
            Transaction transaction = new Transaction(character);
            transaction.SetCash(account.Cash);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.SA_ExpandStorage);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} expands the storage to {1} slots for {2} cristals, cristals {3}", character.Name, storageSlots(character), price, account.Cash);
        }

        /// <summary>
        /// Expands the bag to the bag table's next row for its cristals: the slots beyond the row's
        /// own expansion stay, the next row's expansion replaces it.
        /// </summary>
        private string QA_ExpandBag(Session session, Reader reader)
        {
            Character character = session.Character;
            Account account = session.Account;
            List<Dictionary<string, string>> rows = sheet("Bag.csv");
            int at = rows.FindIndex(row => number(row, "Index") == character.BagIndex);
            if (at < 0 || at + 1 >= rows.Count)
            {
                return session.Refuse(Code.QA_ExpandBag, World.ErrorUnknown, "no bag row after " + character.BagIndex);
            }
            Dictionary<string, string> next = rows[at + 1];
            int price = number(next, "RequiredCash");
            if (account.Cash < price)
            {
                return session.Refuse(Code.QA_ExpandBag, World.ErrorUnknown, "not enough cristals (" + account.Cash + " < " + price + ")");
            }
            account.Cash -= price;
            character.BagSize += number(next, "ExpandedSlot") - number(rows[at], "ExpandedSlot");
            character.BagIndex = (ushort)number(next, "Index");
            Transaction transaction = new Transaction(character);
            transaction.SetCash(account.Cash);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_ExpandBag);
            writer.Write(character.BagIndex);
            writer.Write(character.BagSize);
            session.Send(writer);
            return string.Format("{0} expands the bag to {1} slots for {2} cristals, cristals {3}", character.Name, character.BagSize, price, account.Cash);
        }

        /// <summary>
        /// Each character's storage (of StorageSize slots and its storage table row's expansion, the
        /// first row at the start) and what it holds.
        /// </summary>
        public const ushort StorageIndex = 27301;
        public const ushort StorageSize = 20;
        public static Dictionary<long, List<Item>> StorageTree = new Dictionary<long, List<Item>>();

        private static List<Item> storage(Character character)
        {
            if (false == StorageTree.ContainsKey(character.No))
            {
                StorageTree[character.No] = new List<Item>();
            }
            return StorageTree[character.No];
        }

        /// <summary>
        /// The storage NPC's storage: its whole list (size, table row, money, items).
        /// </summary>
        private string QA_ReadStorage(Session session, Reader reader)
        {
            Character character = session.Character;
            List<Item> items = storage(character);
            Writer writer = Session.Ack(Code.QA_ReadStorage);
            writer.Write(true);
            writer.Write(StorageSize);
            writer.Write(storageIndex(character));
            writer.Write(storageMoney(character));
            writer.Write((ushort)items.Count);
            foreach (Item item in items)
            {
                item.Write(writer, character.No);
            }
            session.Send(writer);
            return string.Format("{0} opens the storage: {1} of {2} slots", character.Name, items.Count, storageSlots(character));
        }

        /// <summary>
        /// Stores count of a bag item: onto a storage stack of its row with room, else into a free
        /// storage slot (the whole item itself, or the count split off it).
        /// </summary>
        private string CQ_MoveFromBagToStorage(Session session, Reader reader)
        {
            ulong itemNo;
            int count;
            reader.Read(out itemNo);
            reader.Read(out count);
            Character character = session.Character;
            List<Item> items = storage(character);
            Item item = Search(character.Bag, itemNo);
            if (null == item || count < 1 || count > item.Count)
            {
                return session.Refuse(Code.SA_MoveFromBagToStorage, World.ErrorUnknown, "no " + count + " of item " + itemNo + " in the bag");
            }
            Item stack = items.Find(each => each.Index == item.Index && Item.EKind.Normal == each.Kind && each.Count + count <= RowTree[item.Index].StackCount);
            if (null == stack && items.Count >= storageSlots(character))
            {
                return session.Refuse(Code.SA_MoveFromBagToStorage, World.ErrorUnknown, "storage full");
            }
            Transaction transaction = new Transaction(character);
            bool whole = count == item.Count;
            if (whole)
            {
                character.Bag.Remove(item);
                transaction.RemoveFromBag(item);
            }
            else
            {
                item.Count -= count;
                transaction.Unstack(item, count, Total(character, item.Index));
            }
            if (null != stack)
            {
                stack.Count += count;
                if (whole)
                {
                    transaction.Destroy();
                }
                transaction.StackStorage(stack, count);
            }
            else
            {
                Item stored = whole ? item : NewItem(world, item.Index, count);
                if (false == whole)
                {
                    transaction.Create(stored);
                }
                items.Add(stored);
                transaction.InsertIntoStorage();
            }
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_MoveFromBagToStorage));
            return string.Format("{0} stores {1} x{2}, storage {3} of {4}", character.Name, item.Index, count, items.Count, storageSlots(character));
        }

        /// <summary>
        /// Takes count of a storage item into the bag, if it fits there: a stack onto the bag's
        /// stacks of its row, an equipment as itself.
        /// </summary>
        private string CQ_MoveFromStorageToBag(Session session, Reader reader)
        {
            ulong itemNo;
            int count;
            reader.Read(out itemNo);
            reader.Read(out count);
            Character character = session.Character;
            List<Item> items = storage(character);
            Item item = Search(items, itemNo);
            if (null == item || count < 1 || count > item.Count)
            {
                return session.Refuse(Code.SA_MoveFromStorageToBag, World.ErrorUnknown, "no " + count + " of item " + itemNo + " in the storage");
            }
            if (false == Fits(character, item.Index, count))
            {
                return session.Refuse(Code.SA_MoveFromStorageToBag, World.ErrorUnknown, "bag full");
            }
            Transaction transaction = new Transaction(character);
            if (count < item.Count)
            {
                item.Count -= count;
                transaction.UnstackStorage(item, count);
                Put(world, character, item.Index, count, transaction);
            }
            else
            {
                items.Remove(item);
                transaction.RemoveFromStorage(item);
                if (Item.EKind.Normal == item.Kind)
                {
                    transaction.DestroyStorage();
                    Put(world, character, item.Index, count, transaction);
                }
                else
                {
                    character.Bag.Add(item);
                    transaction.InsertIntoBag();
                }
            }
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_MoveFromStorageToBag));
            return string.Format("{0} takes {1} x{2} out of the storage, storage {3} of {4}", character.Name, item.Index, count, items.Count, storageSlots(character));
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
        /// Takes the item off a quick slot (the client clears its own and reads only the ack); a
        /// slot that holds no item is refused.
        /// </summary>
        private string CQ_ClearQuickSlot(Session session, Reader reader)
        {
            byte slot;
            reader.Read(out slot);
            Character character = session.Character;
            Dictionary<byte, ushort> slots;
            ushort index;
            if (false == QuickSlotTree.TryGetValue(character.No, out slots) || false == slots.TryGetValue(slot, out index))
            {
                return session.Refuse(Code.SA_ClearQuickSlot, World.ErrorUnknown, "no item on quick slot " + slot);
            }
            slots.Remove(slot);
            session.Send(Session.Ack(Code.SA_ClearQuickSlot));
            return string.Format("{0} takes {1} off quick slot {2}, {3} left on slots", character.Name, index, slot, slots.Count);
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

            session.Send(Resource(character));
            session.Send(Session.Ack(Code.SA_UsePotion));
            return string.Format("{0} drinks {1}, health {2} to {3}, mana {4}", character.Name, item.Index, health, character.Health, character.Mana);
        }

        /// <summary>
        /// The character's health and mana as NResult.SN_Resource reads them (nothing else changed).
        /// </summary>
        public static Writer Resource(Character character)
        {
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
            return resource;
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
            transaction.InsertIntoSuit(offset, item);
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
            Dictionary<string, short> optionTree = new Dictionary<string, short>();
            foreach (Dictionary<string, string> row in sheet("Option.csv"))
            {
                optionTree["Equip.Option." + row["Sort"] + "." + row["Code"]] = (short)number(row, "Index");
            }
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
                foreach (KeyValuePair<string, short> option in optionTree)
                {
                    if (0 != number(row, option.Key))
                        item.Options[option.Value] = number(row, option.Key);
                }
                item.BindBag = row.ContainsKey("Bind.Bag") && "true" == row["Bind.Bag"];
                item.KarmaScissorsMax = number(row, "KarmaScissorsCount.MaxCount");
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
            foreach (KeyValuePair<short, int> option in RowTree[index].Options)
            {
                item.Options.Add(option.Key, option.Value);
            }
            item.Bind = RowTree[index].BindBag ? 1 : 0;
            item.KarmaScissors = RowTree[index].KarmaScissorsMax;
            Potential.Give(item);
            MasterPiece.Give(item);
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
                RemoveFromJewelDeck,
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

            public void InsertIntoBag(Item item = null)
            {
                step(EType.InsertIntoBag).Write(null == item ? 0 : item.Bind);
                writer.Write(ownerNo);
            }

            public void RemoveFromBag(Item item)
            {
                step(EType.RemoveFromBag).Write(item.No);
            }

            public void InsertIntoSuit(byte offset, Item item = null)
            {
                step(EType.InsertIntoSuit).Write(offset);
                writer.Write(null == item ? 0 : item.Bind);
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

            /// <summary>
            /// The count added to or taken off a storage item.
            /// </summary>
            public void StackStorage(Item item, int count)
            {
                step(EType.StackStorage).Write(item.No);
                writer.Write(count);
            }

            public void UnstackStorage(Item item, int count)
            {
                step(EType.UnstackStorage).Write(item.No);
                writer.Write(count);
            }

            public void DestroyStorage()
            {
                step(EType.DestroyStorage);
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

            /// <summary>
            /// The bag item's new period, written after it by the caller.
            /// </summary>
            public Writer Period(Item item)
            {
                step(EType.Period).Write(item.No);
                return writer;
            }

            public void InsertIntoJewelDeck(byte page, byte slot)
            {
                step(EType.InsertIntoJewelDeck).Write(page);
                writer.Write(slot);
            }

            public void RemoveFromJewelDeck(byte page, byte slot)
            {
                step(EType.RemoveFromJewelDeck).Write(page);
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
                transaction.InsertIntoBag(item);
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

        /// <summary>
        /// A warp scroll of the bag (an Item sheet row with Warp columns) used by a character in a
        /// field of its level: one is taken off and the character stands at the row's Warp.ToPlace
        /// (NWorld.SN_WarpPlace). The request has no answer: anything else is only printed.
        /// </summary>
        private string CQ_UseWarp(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == item ? null : Sheet.Read("Item").Find(r => r["Index"] == item.Index.ToString());
            string toPlace;
            if (null == row || !row.TryGetValue("Warp.ToPlace", out toPlace) || 0 == toPlace.Length)
            {
                return "refused: no warp scroll " + itemNo + " in the bag";
            }
            if (character.Level < number(row, "Warp.Level"))
            {
                return string.Format("refused: {0} is below level {1}", character.Name, row["Warp.Level"]);
            }
            Dictionary<string, string> place = Sheet.Read("Place").Find(r => r["Code"] == toPlace);
            Transaction transaction = new Transaction(character);
            Take(character, item, 1, transaction);
            transaction.Send(session);
            Field.MoveTo(session, place);
            return string.Format("{0} warps by {1} to place {2} of {3}, {4} left", character.Name, item.Index, place["Index"], place["World"], Total(character, item.Index));
        }

        /// <summary>
        /// A return scroll of the bag (an Item sheet row with Return.Level) used by a character in
        /// a field of its level: one is taken off, the answer is a bare ack, and the character
        /// stands at the first place of the world that new characters start in (NWorld.SN_WarpPlace).
        /// </summary>
        private string CQ_UseReturn(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == item ? null : Sheet.Read("Item").Find(r => r["Index"] == item.Index.ToString());
            if (null == row || 0 == row["Return.Level"].Length)
            {
                return session.Refuse(Code.SA_UseReturn, World.ErrorUnknown, "no return scroll " + itemNo + " in the bag");
            }
            if (character.Level < number(row, "Return.Level"))
            {
                return session.Refuse(Code.SA_UseReturn, World.ErrorUnknown, string.Format("{0} is below level {1}", character.Name, row["Return.Level"]));
            }
            string start = Sheet.Read("World").Find(r => r["Index"] == world.StartWorld.ToString())["Code"];
            Dictionary<string, string> place = Sheet.Read("Place").Find(r => r["World"] == start);
            Transaction transaction = new Transaction(character);
            Take(character, item, 1, transaction);
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_UseReturn));
            Field.MoveTo(session, place);
            return string.Format("{0} returns by {1} to place {2} of {3}, {4} left", character.Name, item.Index, place["Index"], start, Total(character, item.Index));
        }

        /// <summary>
        /// An auto hunt potion of the bag (an Item sheet row with AutoHuntPotion columns) used by a
        /// character of its level whose charged auto play left is below the client's charge limit:
        /// one is taken off, its ChargeTimeLength added to the character's expanded stamina
        /// (SN_AutoHuntPotion), and the answer carries it before and after.
        /// </summary>
        private string QA_AutoHuntPotion(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == item ? null : Sheet.Read("Item").Find(r => r["Index"] == item.Index.ToString());
            int charge = null == row ? 0 : number(row, "AutoHuntPotion.ChargeTimeLength");
            if (0 == charge)
            {
                return session.Refuse(Code.QA_AutoHuntPotion, World.ErrorUnknown, "no auto hunt potion " + itemNo + " in the bag");
            }
            if (character.Level < number(row, "AutoHuntPotion.Level"))
            {
                return session.Refuse(Code.QA_AutoHuntPotion, World.ErrorUnknown, string.Format("{0} is below level {1}", character.Name, row["AutoHuntPotion.Level"]));
            }
            int limit = Logic.NConfig.Static.NLogic.Account.AutoPlayLimitChargeTimeLength;
            if (limit <= character.ExpandStamina - character.Stamina)
            {
                return session.Refuse(Code.QA_AutoHuntPotion, World.ErrorUnknown, string.Format("auto play full ({0} - {1} >= {2})", character.ExpandStamina, character.Stamina, limit));
            }
            int before = character.ExpandStamina;
            character.ExpandStamina += charge;
            Transaction transaction = new Transaction(character);
            Take(character, item, 1, transaction);
            transaction.Send(session);
            Writer notice = new Writer(Code.SN_AutoHuntPotion);
            notice.Write(false);
            notice.Write(character.ExpandStamina);
            notice.Write(character.Stamina);
            session.Send(notice);
            Writer writer = Session.Ack(Code.QA_AutoHuntPotion);
            writer.Write(before);
            writer.Write(character.ExpandStamina);
            session.Send(writer);
            return string.Format("{0} drinks {1}: auto play {2}s to {3}s, {4} left", character.Name, item.Index, before, character.ExpandStamina, Total(character, item.Index));
        }

        /// <summary>
        /// The buff potions' buffs running: their character, handle and end.
        /// </summary>
        private readonly List<Tuple<Character, uint, DateTime>> potionBuffs = new List<Tuple<Character, uint, DateTime>>();
        // By handle the Buff row's code of each potion buff.
        private readonly Dictionary<uint, string> potionBuffCodeTree = new Dictionary<uint, string>();

        /// <summary>
        /// A buff potion of the bag (an Item sheet row with BuffPotion columns, its TimeLength the
        /// server's own) used by a character of its level: one is taken off, and its BuffCode's
        /// battle buff (NResult.SN_BuffEnter) is on the character, told to it and those around it,
        /// for the row's TimeLength, ended at a request after that; the running buff of its Tag (the
        /// same potion's drunk before) leaves first (Guild.enterBuff).
        /// </summary>
        private string CQ_UseBuffPotion(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == item ? null : Sheet.Read("Item").Find(r => r["Index"] == item.Index.ToString());
            string code;
            Dictionary<string, string> buff = (null == row || !row.TryGetValue("BuffPotion.BuffCode", out code)) ? null : Sheet.Read("Buff").Find(r => r["Code"] == code);
            if (null == buff)
            {
                return session.Refuse(Code.SA_UseBuffPotion, World.ErrorUnknown, "no buff potion " + itemNo + " in the bag");
            }
            if (character.Level < number(row, "BuffPotion.Level"))
            {
                return session.Refuse(Code.SA_UseBuffPotion, World.ErrorUnknown, string.Format("{0} is below level {1}", character.Name, row["BuffPotion.Level"]));
            }
            Transaction transaction = new Transaction(character);
            Take(character, item, 1, transaction);
            transaction.Send(session);
            int length = number(row, "BuffPotion.TimeLength");
            ulong tick = (ulong)Environment.TickCount64;
            uint handle = world.NewHandle();
            List<Session> to = Field.Neighbours(server, session);
            to.Add(session);
            string replaced = Guild.enterBuff(character, handle, ushort.Parse(buff["Index"]), Tuple.Create(tick, tick + (ulong)length), to, potionBuffs);
            potionBuffCodeTree[handle] = buff["Code"];
            session.Send(Session.Ack(Code.SA_UseBuffPotion));
            return string.Format("{0} drinks {1}: buff {2} for {3}s{6}, shown to {4}, {5} left", character.Name, item.Index, buff["Code"], length / 1000, to.Count - 1, Total(character, item.Index), replaced);
        }

        /// <summary>
        /// The potion buffs of the session's character whose time is over leave it (SN_BuffLeave),
        /// told to it and those around it.
        /// </summary>
        private string endPotionBuffs(Session session)
        {
            List<Tuple<Character, uint, DateTime>> ended = potionBuffs.FindAll(cast => cast.Item1 == session.Character && cast.Item3 <= DateTime.Now);
            if (0 == ended.Count || !session.Character.InField)
            {
                return null;
            }
            leavePotionBuffs(session, ended);
            return string.Format("{0}'s {1} potion buff(s) end", session.Character.Name, ended.Count);
        }

        private void leavePotionBuffs(Session session, List<Tuple<Character, uint, DateTime>> ended)
        {
            List<Session> to = Field.Neighbours(server, session);
            to.Add(session);
            foreach (Tuple<Character, uint, DateTime> cast in ended)
            {
                potionBuffs.Remove(cast);
                foreach (Session other in to)
                {
                    Writer writer = new Writer(Logic.NProtocol.NCode.Game.Result.SN_BuffLeave);
                    writer.Write(cast.Item1.Handle);
                    writer.Write(cast.Item2);
                    other.Send(writer);
                }
            }
        }

        /// <summary>
        /// A panacea (an Item row of ClearDebuff) of the bag is drunk: one is taken off, and the
        /// character's running buffs whose Buff row is one of UsePanacea (its debuffs) leave it
        /// (SN_BuffLeave, told to it and those around it), then the bare ack.
        /// </summary>
        private string QA_UseClearDebuff(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item potion = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            if (null == potion || false == sheet("Item.csv").Exists(row => number(row, "Index") == potion.Index && "true" == row["ClearDebuff"]))
            {
                return session.Refuse(Code.QA_UseClearDebuff, World.ErrorUnknown, "no panacea " + itemNo + " in the bag");
            }
            Transaction transaction = new Transaction(character);
            Take(character, potion, 1, transaction);
            transaction.Send(session);
            string panacea;
            List<Tuple<Character, uint, DateTime>> debuffs = potionBuffs.FindAll(cast => cast.Item1 == character
                && Sheet.Read("Buff").Exists(buff => buff["Code"] == potionBuffCodeTree[cast.Item2] && buff.TryGetValue("UsePanacea", out panacea) && "true" == panacea));
            leavePotionBuffs(session, debuffs);
            session.Send(Session.Ack(Code.QA_UseClearDebuff));
            return string.Format("{0} drinks panacea {1}: {2} debuff(s) cleared, {3} left", character.Name, potion.Index, debuffs.Count, Total(character, potion.Index));
        }

        /// <summary>
        /// The character's own potion buff of that handle, its Buff row one of UseCancel, leaves
        /// it at once (SN_BuffLeave, told to it and those around it); the request has no answer,
        /// so anything else is only printed.
        /// </summary>
        private string CQ_BuffCancel(Session session, Reader reader)
        {
            uint handle;
            reader.Read(out handle);
            Character character = session.Character;
            Tuple<Character, uint, DateTime> cast = potionBuffs.Find(each => each.Item1 == character && each.Item2 == handle);
            Dictionary<string, string> buff = null;
            if (null != cast)
            {
                buff = Sheet.Read("Buff").Find(each => each["Code"] == potionBuffCodeTree[handle]);
            }
            if (null == buff || "true" != buff["UseCancel"])
            {
                return string.Format("refused: {0} has no buff {1} to cancel", character.Name, handle);
            }
            leavePotionBuffs(session, new List<Tuple<Character, uint, DateTime>> { cast });
            return string.Format("{0} cancels buff {1} ({2}), {3} potion buff(s) left", character.Name, handle, buff["Code"], potionBuffs.Count(each => each.Item1 == character));
        }

        // The name tag each character shows (a NameTag sheet row), the plain NamePlate until a name
        // plate is used.
        private readonly Dictionary<long, string> nameTagTree = new Dictionary<long, string>();

        /// <summary>
        /// Uses a name plate (an Item row of NamePlate.NameTag): the character shows its NameTag
        /// row from now on, told by that row's index; the plate already shown is refused.
        /// </summary>
        private string QA_UseNamePlate(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item plate = Search(character.Bag, itemNo);
            Dictionary<string, string> row = null == plate ? null : sheet("Item.csv").Find(each => number(each, "Index") == plate.Index && 0 < each["NamePlate.NameTag"].Length);
            if (null == row)
            {
                return session.Refuse(Code.QA_UseNamePlate, World.ErrorUnknown, "no name plate " + itemNo + " in the bag");
            }
            string shown;
            if (false == nameTagTree.TryGetValue(character.No, out shown))
            {
                shown = "NamePlate";
            }
            if (shown == row["NamePlate.NameTag"])
            {
                return session.Refuse(Code.QA_UseNamePlate, World.ErrorUnknown, character.Name + " already shows name tag " + shown);
            }
            Dictionary<string, string> tag = sheet("NameTag.csv").Find(each => each["Code"] == row["NamePlate.NameTag"]);
            nameTagTree[character.No] = tag["Code"];
            Transaction transaction = new Transaction(character);
            Take(character, plate, 1, transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_UseNamePlate);
            writer.Write((ushort)number(tag, "Index"));
            session.Send(writer);
            return string.Format("{0} uses name plate {1}: name tag {2}, {3} left", character.Name, plate.Index, tag["Code"], Total(character, plate.Index));
        }

        /// <summary>
        /// Uses an elite dungeon ticket (an Item row of Ticket.TicketTypeCode EliteDungeon): its
        /// Ticket.Count tickets join the character's elite tickets (NUser.SN_UpdateTicket), the
        /// answer names the ticket type and the tickets held.
        /// </summary>
        private string QA_UseTicket(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item ticket = Search(character.Bag, itemNo);
            Dictionary<string, string> row = null == ticket ? null : sheet("Item.csv").Find(each => number(each, "Index") == ticket.Index && "EliteDungeon" == each["Ticket.TicketTypeCode"]);
            if (null == row || character.Level < number(row, "Ticket.Level"))
            {
                return session.Refuse(Code.QA_UseTicket, World.ErrorUnknown, "no elite ticket " + itemNo + " for level " + character.Level);
            }
            Transaction transaction = new Transaction(character);
            Take(character, ticket, 1, transaction);
            transaction.Send(session);
            int tickets = server.Part<Elite>().AddTickets(session, number(row, "Ticket.Count"));
            Writer writer = Session.Ack(Code.QA_UseTicket);
            writer.Write((int)Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.EliteDungeon);
            writer.Write(tickets);
            session.Send(writer);
            return string.Format("{0} uses ticket {1}: {2} elite ticket(s), {3} left", character.Name, ticket.Index, tickets, Total(character, ticket.Index));
        }

        /// <summary>
        /// Drinks an elixir (an Item row of Elixir percents) at its Elixir.Level: health and mana
        /// rise by its HealthPercent and ManaPercent of the world's full ones, told to the
        /// character (NResult.SN_Resource).
        /// </summary>
        private string QA_UseElixir(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item elixir = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == elixir ? null : sheet("Item.csv").Find(each => number(each, "Index") == elixir.Index && 0 < number(each, "Elixir.HealthPercent") + number(each, "Elixir.ManaPercent"));
            if (null == row || character.Level < number(row, "Elixir.Level"))
            {
                return session.Refuse(Code.QA_UseElixir, World.ErrorUnknown, "no elixir " + itemNo + " for level " + (null == character ? 0 : character.Level));
            }
            long health = character.Health;
            int mana = character.Mana;
            character.Health = Math.Min(world.StartHealth, health + world.StartHealth * number(row, "Elixir.HealthPercent") / 100);
            character.Mana = Math.Min(world.StartMana, mana + world.StartMana * number(row, "Elixir.ManaPercent") / 100);
            Transaction transaction = new Transaction(character);
            Take(character, elixir, 1, transaction);
            transaction.Send(session);
            session.Send(Resource(character));
            session.Send(Session.Ack(Code.QA_UseElixir));
            return string.Format("{0} drinks {1}: health {2} to {3}, mana {4} to {5}, {6} left", character.Name, elixir.Index, health, character.Health, mana, character.Mana, Total(character, elixir.Index));
        }

        /// <summary>
        /// Each character's bonus skill points by skill layer index (a skill potion's).
        /// </summary>
        public static Dictionary<long, Dictionary<ushort, int>> SkillBonusTree = new Dictionary<long, Dictionary<ushort, int>>();

        /// <summary>
        /// The character's bonus skill points for its field entry: their count, then each layer
        /// index and its points.
        /// </summary>
        public static void WriteSkillBonus(Writer writer, Character character)
        {
            Dictionary<ushort, int> bonus;
            SkillBonusTree.TryGetValue(character.No, out bonus);
            writer.Write((byte)(null == bonus ? 0 : bonus.Count));
            foreach (KeyValuePair<ushort, int> layer in bonus ?? new Dictionary<ushort, int>())
            {
                writer.Write(layer.Key);
                writer.Write(layer.Value);
            }
        }

        /// <summary>
        /// Drinks a skill potion (an Item row of a SkillPotion.SkillLayer) at its SkillPotion.Level:
        /// the layer's bonus points rise by its Point, told to the character
        /// (NUser.SN_UpdateSkillPoint, the layer and its bonus), and the answer names them again.
        /// </summary>
        private string QA_UseSkillPotion(Session session, Reader reader)
        {
            ulong itemNo;
            reader.Read(out itemNo);
            Character character = session.Character;
            Item potion = (null != character && character.InField) ? Search(character.Bag, itemNo) : null;
            Dictionary<string, string> row = null == potion ? null : sheet("Item.csv").Find(each => number(each, "Index") == potion.Index && each.ContainsKey("SkillPotion.SkillLayer") && 0 < each["SkillPotion.SkillLayer"].Length);
            Dictionary<string, string> layer = null == row ? null : sheet("SkillLayer.csv").Find(each => each["Code"] == row["SkillPotion.SkillLayer"]);
            if (null == layer || character.Level < number(row, "SkillPotion.Level"))
            {
                return session.Refuse(Code.QA_UseSkillPotion, World.ErrorUnknown, "no skill potion " + itemNo + " for level " + (null == character ? 0 : character.Level));
            }
            Dictionary<ushort, int> bonus;
            if (!SkillBonusTree.TryGetValue(character.No, out bonus))
            {
                SkillBonusTree[character.No] = bonus = new Dictionary<ushort, int>();
            }
            ushort index = (ushort)number(layer, "Index");
            int point;
            bonus.TryGetValue(index, out point);
            bonus[index] = point += number(row, "SkillPotion.Point");
            Transaction transaction = new Transaction(character);
            Take(character, potion, 1, transaction);
            transaction.Send(session);
            Writer update = Session.Ack(Logic.NProtocol.NCode.Game.User.SN_UpdateSkillPoint);
            update.Write((int)index);
            update.Write(point);
            session.Send(update);
            Writer writer = Session.Ack(Code.QA_UseSkillPotion);
            writer.Write(index);
            writer.Write(point);
            session.Send(writer);
            return string.Format("{0} drinks {1}: layer {2} ({3}) bonus points {4}, {5} left", character.Name, potion.Index, layer["Code"], index, point, Total(character, potion.Index));
        }
    }
}
