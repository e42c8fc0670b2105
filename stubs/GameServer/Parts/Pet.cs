// Stands in for the game server's pet part (the pet packets of Logic.NProtocol.NState.NRun.NItem):
// each character's pet deck (three slots), a bag pet moved into a slot, and a deck pet fed with its
// food from the bag, its experience rising through the PetLevel sheet's levels; a called pet
// follows its master's moves and stands, jumps, ropes and warps, and is sent back from its slot;
// a deck pet taken back into the bag;
// a bag pet equipment installed on a deck pet of its equip code, upgraded through the PetEquipLevel sheet's levels for their money and dropped from it;
// a rental pet (its row's Pet.PeriodType not Endless) rented for a day as it enters the deck, its
// period extended from the pet tab by a LabelPeriod row of its period type for the row's money;
// back in the bag with its period, once ended, extended by a pet period extension item (its ItemPeriod row's days).
using System;
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Item;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Pet : IPart
    {
        public const byte SlotCount = 3;

        private Server server;
        /// <summary>
        /// Each character's pet deck: the pet in each slot.
        /// </summary>
        private Dictionary<long, SortedDictionary<byte, Item>> deckTree = new Dictionary<long, SortedDictionary<byte, Item>>();
        /// <summary>
        /// The PetLevel sheet: the experience that fills each level.
        /// </summary>
        private SortedDictionary<int, int> levelTree = new SortedDictionary<int, int>();

        /// <summary>
        /// The Dummy sheet's rows by code.
        /// </summary>
        private Dictionary<string, ushort> dummyTree = new Dictionary<string, ushort>();

        /// <summary>
        /// Each character's called pet: its slot and its agent's handle.
        /// </summary>
        private Dictionary<long, KeyValuePair<byte, uint>> calledTree = new Dictionary<long, KeyValuePair<byte, uint>>();

        /// <summary>
        /// The Dummy sheet's pet equip codes and the Item sheet's pet equipments (their equip code
        /// and start level) by row; the PetEquipLevel sheet's upgrade money by level.
        /// </summary>
        private Dictionary<string, string> equipCodeTree = new Dictionary<string, string>();
        private Dictionary<ushort, KeyValuePair<string, ushort>> petEquipTree = new Dictionary<ushort, KeyValuePair<string, ushort>>();
        private SortedDictionary<int, long> equipLevelTree = new SortedDictionary<int, long>();

        /// <summary>
        /// The stand-in's rental: a rental pet's first term as it enters the deck.
        /// </summary>
        private const int RentalDays = 1;
        /// <summary>
        /// The Item sheet's pets' period types by row; the LabelPeriod sheet's rows by index (their
        /// period type, money, endless or days); each rental deck pet's end (none for an endless one).
        /// </summary>
        private Dictionary<ushort, string> periodTypeTree = new Dictionary<ushort, string>();
        private Dictionary<ushort, Dictionary<string, string>> labelPeriodTree = new Dictionary<ushort, Dictionary<string, string>>();
        private Dictionary<Item, DateTime> endTree = new Dictionary<Item, DateTime>();
        /// <summary>
        /// The Item sheet's pet period extensions (their ItemPeriod row) by row; the ItemPeriod
        /// sheet's term days by code.
        /// </summary>
        private Dictionary<ushort, string> extensionTree = new Dictionary<ushort, string>();
        private Dictionary<string, int> termTree = new Dictionary<string, int>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                dummyTree[row["Code"]] = ushort.Parse(row["Index"]);
                equipCodeTree[row["Code"]] = row["Pet.EquipCode"];
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                if (0 < row["Pet.PeriodType"].Length)
                {
                    periodTypeTree[ushort.Parse(row["Index"])] = row["Pet.PeriodType"];
                }
                if (0 < row["PetEquip.StartLevel"].Length)
                {
                    petEquipTree[ushort.Parse(row["Index"])] = new KeyValuePair<string, ushort>(row["PetEquip.Equip[0].Code"], ushort.Parse(row["PetEquip.StartLevel"]));
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("PetEquipLevel"))
            {
                equipLevelTree[int.Parse(row["Index"])] = long.Parse(row["UpgradeCost.Money"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("PetLevel"))
            {
                levelTree[int.Parse(row["Index"])] = int.Parse(row["Exp"]);
            }
            server.Game(Code.CQ_MoveFromBagToPetDeck, CQ_MoveFromBagToPetDeck);
            server.Game(Code.CQ_MoveFromPetDeckToBag, CQ_MoveFromPetDeckToBag);
            server.Game(Code.CQ_CallPet, CQ_CallPet);
            server.Game(Code.CQ_RescissionPet, CQ_RescissionPet);
            server.Game(Code.CQ_FeedFromPetDeck, CQ_FeedFromPetDeck);
            server.Game(Code.CQ_InstallPetEquipItem, CQ_InstallPetEquipItem);
            server.Game(Code.CQ_UpgradePetEquipItem, CQ_UpgradePetEquipItem);
            server.Game(Code.QA_UninstallPetEquipItem, QA_UninstallPetEquipItem);
            foreach (Dictionary<string, string> row in Sheet.Read("LabelPeriod"))
            {
                labelPeriodTree[ushort.Parse(row["Index"])] = row;
            }
            server.Game(Code.CQ_ExtendPeriodFromPetDeck, CQ_ExtendPeriodFromPetDeck);
            foreach (Dictionary<string, string> row in Sheet.Read("ItemPeriod"))
            {
                termTree[row["Code"]] = int.Parse(row["TermDate.Day"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                if (0 < row["PetPeriodExtension.Code"].Length)
                {
                    extensionTree[ushort.Parse(row["Index"])] = row["PetPeriodExtension.Code"];
                }
            }
            server.Game(Code.QA_UsePetPeriodExtension, QA_UsePetPeriodExtension);
            Item.WritePeriod = writePeriod;
            server.OnAfter(follow);
            // A character joins the field with no pet called.
            server.OnJoinField(session => calledTree.Remove(session.Character.No));
        }

        /// <summary>
        /// What a called pet does as its master moves: the world part shows it its master's action
        /// (NWorld.SN_ActionBase or SN_ActionBaseJump, on the ground, in a jump or on a rope).
        /// </summary>
        private static readonly Dictionary<uint, string> followTree = new Dictionary<uint, string>
        {
            { WorldCode.CN_Move, "follows it" }, { WorldCode.CN_Stand, "stands by it" },
            { WorldCode.CN_JumpInLand, "jumps with it" }, { WorldCode.CN_JumpInLandWithMove, "jumps with it" },
            { WorldCode.CN_DownJump, "jumps down with it" }, { WorldCode.CN_Fall, "falls with it" },
            { WorldCode.CN_FallWithMove, "falls with it" }, { WorldCode.CN_Land, "lands with it" },
            { WorldCode.CN_Rope, "takes the rope with it" }, { WorldCode.CN_VerticalMove, "climbs with it" },
            { WorldCode.CN_VerticalStand, "holds the rope with it" },
        };

        /// <summary>
        /// The handle of the character's called pet, 0 for none.
        /// </summary>
        public uint Called(Character character)
        {
            KeyValuePair<byte, uint> called;
            return calledTree.TryGetValue(character.No, out called) ? called.Value : 0;
        }

        /// <summary>
        /// After its master's move the called pet has taken the same action; after its master's
        /// world change (NWorld.CN_Sync) it leaves the world left (NWorld.SN_Leave), enters the new
        /// one beside it and is its slot's again (SN_CallPet).
        /// </summary>
        private string follow(Session session, uint code)
        {
            Character character = session.Character;
            KeyValuePair<byte, uint> called;
            string what;
            if (null == character || false == calledTree.TryGetValue(character.No, out called))
            {
                return null;
            }
            if (WorldCode.CN_Sync == code)
            {
                Writer leave = new Writer(WorldCode.SN_Leave);
                leave.Write(called.Value);
                session.Send(leave);
                enter(session, called.Value, called.Key);
                Writer writer = Session.Ack(Code.SN_CallPet);
                writer.Write(called.Key);
                writer.Write(called.Value);
                session.Send(writer);
                return string.Format("{0}'s pet {1} comes along into world {2} at {3}", character.Name, called.Value, character.World, character.PositionX);
            }
            if (false == followTree.TryGetValue(code, out what))
            {
                return null;
            }
            return string.Format("{0}'s pet {1} {2} at {3}", character.Name, called.Value, what, character.PositionX);
        }

        /// <summary>
        /// The pet in the slot of the character's deck, null for none.
        /// </summary>
        public Item DeckPet(Character character, byte offset)
        {
            Item pet;
            return deck(character).TryGetValue(offset, out pet) ? pet : null;
        }

        private SortedDictionary<byte, Item> deck(Character character)
        {
            SortedDictionary<byte, Item> slots;
            if (false == deckTree.TryGetValue(character.No, out slots))
            {
                slots = new SortedDictionary<byte, Item>();
                deckTree[character.No] = slots;
            }
            return slots;
        }

        /// <summary>
        /// Moves a bag pet into a free slot of the deck (an item transaction), then answers with the
        /// slot and the pet's period.
        /// </summary>
        private string CQ_MoveFromBagToPetDeck(Session session, Reader reader)
        {
            byte offset;
            ulong itemNo;
            reader.Read(out offset);
            reader.Read(out itemNo);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo);
            SortedDictionary<byte, Item> slots = deck(character);
            if (null == item || Item.EKind.Pet != item.Kind || offset >= SlotCount || slots.ContainsKey(offset))
            {
                return session.Refuse(Code.SA_MoveFromBagToPetDeck, World.ErrorUnknown, "no pet " + itemNo + " for slot " + offset);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            character.Bag.Remove(item);
            transaction.RemoveFromBag(item);
            slots[offset] = item;
            transaction.InsertIntoPetDeck(offset);
            transaction.Send(session);
            if ("Endless" != periodTypeTree[item.Index])
            {
                endTree[item] = DateTime.Now.AddDays(RentalDays);
            }
            Writer writer = Session.Ack(Code.SA_MoveFromBagToPetDeck);
            writer.Write(offset);
            writePeriod(writer, item);
            session.Send(writer);
            return string.Format("{0} puts pet {1} in pet slot {2}", character.Name, item.Index, offset);
        }

        /// <summary>
        /// Takes the pet of the slot back into the bag (an item transaction; a rental pet keeps its
        /// period), then answers the plain ack; an empty slot or a full bag is refused.
        /// </summary>
        private string CQ_MoveFromPetDeckToBag(Session session, Reader reader)
        {
            byte offset;
            reader.Read(out offset);
            Character character = session.Character;
            SortedDictionary<byte, Item> slots = deck(character);
            Item item;
            if (false == slots.TryGetValue(offset, out item))
            {
                return session.Refuse(Code.SA_MoveFromPetDeckToBag, World.ErrorUnknown, "no pet in pet slot " + offset);
            }
            if (character.Bag.Count >= character.BagSize)
            {
                return session.Refuse(Code.SA_MoveFromPetDeckToBag, World.ErrorUnknown, "bag full for pet " + item.Index + " of pet slot " + offset);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            slots.Remove(offset);
            transaction.RemoveFromPetDeck(offset);
            character.Bag.Add(item);
            transaction.InsertIntoBag(item);
            if (endTree.ContainsKey(item))
            {
                writePeriod(transaction.Period(item), item);
            }
            transaction.Send(session);
            session.Send(Session.Ack(Code.SA_MoveFromPetDeckToBag));
            return string.Format("{0} takes pet {1} of pet slot {2} back into the bag, {3} of {4} bag slots", character.Name, item.Index, offset, character.Bag.Count, character.BagSize);
        }

        /// <summary>
        /// The deck pet of the slot enters its master's world beside it as a pet agent
        /// (NWorld.SN_EnterShape type 4: its dummy, master and slot, no pet equipment; no buffs;
        /// standing where its master stands).
        /// </summary>
        private void enter(Session session, uint handle, byte offset)
        {
            Character character = session.Character;
            Writer shape = new Writer(Logic.NProtocol.NCode.Game.World.SN_EnterShape);
            shape.Write(handle);
            shape.Write((byte)4);
            shape.Write(dummyTree[Items.RowTree[deck(character)[offset].Index].PetDummy]);
            shape.Write(character.Handle);
            shape.Write(offset);
            shape.Write((ushort)0);
            session.Send(shape);
            Writer status = new Writer(Logic.NProtocol.NCode.Game.World.SN_EnterStatus);
            status.Write((ushort)0);
            session.Send(status);
            Writer action = new Writer(Logic.NProtocol.NCode.Game.World.SN_EnterAction);
            action.Write(character.Terrain);
            action.Write((byte)1);            // Stand, on land, no extra
            action.Write((byte)1);
            action.Write((byte)1);
            action.Write(0UL);
            action.Write(character.PositionX);
            action.Write(character.DirectionX);
            action.Write((ushort)0);          // motion, overwrite
            action.Write(false);
            action.Write(0L);                 // health, mana
            action.Write(0);
            session.Send(action);
        }

        /// <summary>
        /// Calls a deck pet: it enters the character's world beside it, then the answer names the
        /// slot and the agent.
        /// </summary>
        private string CQ_CallPet(Session session, Reader reader)
        {
            byte offset;
            reader.Read(out offset);
            Character character = session.Character;
            Item item;
            if (false == deck(character).TryGetValue(offset, out item))
            {
                return session.Refuse(Code.SA_CallPet, World.ErrorUnknown, "no pet in pet slot " + offset);
            }
            uint handle = server.World.NewHandle();
            calledTree[character.No] = new KeyValuePair<byte, uint>(offset, handle);
            enter(session, handle, offset);
            Writer writer = Session.Ack(Code.SA_CallPet);
            writer.Write(offset);
            writer.Write(handle);
            session.Send(writer);
            return string.Format("{0} calls pet {1} of pet slot {2} as agent {3} at {4}", character.Name, item.Index, offset, handle, character.PositionX);
        }

        /// <summary>
        /// Sends the called pet of the slot back: the slot is told it has none (SN_RescissionPet),
        /// then the pet leaves its master's world (NWorld.SN_Leave). A slot whose pet is not out
        /// is answered nothing.
        /// </summary>
        private string CQ_RescissionPet(Session session, Reader reader)
        {
            byte offset;
            reader.Read(out offset);
            Character character = session.Character;
            KeyValuePair<byte, uint> called;
            if (false == calledTree.TryGetValue(character.No, out called) || called.Key != offset)
            {
                return string.Format("{0} has no pet out of pet slot {1}", character.Name, offset);
            }
            calledTree.Remove(character.No);
            Writer writer = new Writer(Code.SN_RescissionPet);
            writer.Write(offset);
            session.Send(writer);
            Writer leave = new Writer(WorldCode.SN_Leave);
            leave.Write(called.Value);
            session.Send(leave);
            return string.Format("{0} sends pet {1} of pet slot {2} back, agent {3} leaves", character.Name, deck(character)[offset].Index, offset, called.Value);
        }

        /// <summary>
        /// Feeds a deck pet with its food from the bag: each food's experience raises the pet's,
        /// which fills its PetLevel rows one after another; a pet at the last level, or food the
        /// bag lacks, is refused.
        /// </summary>
        private string CQ_FeedFromPetDeck(Session session, Reader reader)
        {
            byte offset;
            ushort index;
            ushort count;
            reader.Read(out offset);
            reader.Read(out index);
            reader.Read(out count);
            Character character = session.Character;
            Item pet;
            if (false == deck(character).TryGetValue(offset, out pet) || Items.RowTree[pet.Index].PetFood != Items.RowTree[index].Code)
            {
                return session.Refuse(Code.SA_FeedFromPetDeck, World.ErrorUnknown, "no pet in pet slot " + offset + " eating " + index);
            }
            if (false == levelTree.ContainsKey(pet.PetLevel + 1))
            {
                return session.Refuse(Code.SA_FeedFromPetDeck, World.ErrorUnknown, "pet " + pet.Index + " is at its last level");
            }
            Item food = character.Bag.Find(each => each.Index == index);
            if (null == food || count <= 0 || Items.Total(character, index) < count)
            {
                return session.Refuse(Code.SA_FeedFromPetDeck, World.ErrorUnknown, "no food " + index + " x" + count + " in the bag");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, food, count, transaction);
            transaction.Send(session);
            pet.PetExp += Items.RowTree[index].PetFeedExp * count;
            while (levelTree.ContainsKey(pet.PetLevel + 1) && pet.PetExp >= levelTree[pet.PetLevel + 1])
            {
                pet.PetExp -= levelTree[pet.PetLevel + 1];
                pet.PetLevel++;
            }
            Writer writer = Session.Ack(Code.SA_FeedFromPetDeck);
            writer.Write(offset);
            writer.Write(pet.PetLevel);
            writer.Write(pet.PetExp);
            session.Send(writer);
            return string.Format("{0} feeds pet {1} with {2} x{3}: level {4}, exp {5}", character.Name, pet.Index, index, count, pet.PetLevel, pet.PetExp);
        }
    
        /// <summary>
        /// Installs a bag pet equipment on the deck pet of the slot whose dummy has its equip code:
        /// the item leaves the bag (an item transaction) and the pet wears it at its start level,
        /// in place of what it wore.
        /// </summary>
        private string CQ_InstallPetEquipItem(Session session, Reader reader)
        {
            byte offset;
            ulong itemNo;
            reader.Read(out offset);
            reader.Read(out itemNo);
            Character character = session.Character;
            Item pet;
            Item item = Items.Search(character.Bag, itemNo);
            KeyValuePair<string, ushort> equip;
            if (false == deck(character).TryGetValue(offset, out pet) || null == item || false == petEquipTree.TryGetValue(item.Index, out equip)
                || equip.Key != equipCodeTree[Items.RowTree[pet.Index].PetDummy])
            {
                return session.Refuse(Code.SA_InstallPetEquipItem, World.ErrorUnknown, "no pet equipment " + itemNo + " for pet slot " + offset);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, item, 1, transaction);
            transaction.Send(session);
            pet.PetEquip = item.Index;
            pet.PetEquipLevel = equip.Value;
            Writer writer = Session.Ack(Code.SA_InstallPetEquipItem);
            writer.Write(offset);
            writer.Write(pet.PetEquip);
            writer.Write(pet.PetEquipLevel);
            session.Send(writer);
            return string.Format("{0} puts {1} on pet {2} of pet slot {3}: level {4}", character.Name, item.Index, pet.Index, offset, pet.PetEquipLevel);
        }

        /// <summary>
        /// Takes the equipment off the slot's deck pet (its drop popup's confirm): the equipment is
        /// dropped, not put back into the bag, as an installed one's place is taken.
        /// </summary>
        private string QA_UninstallPetEquipItem(Session session, Reader reader)
        {
            byte offset;
            reader.Read(out offset);
            Character character = session.Character;
            Item pet;
            if (false == deck(character).TryGetValue(offset, out pet) || 0 == pet.PetEquip)
            {
                return session.Refuse(Code.QA_UninstallPetEquipItem, World.ErrorUnknown, "no pet equipment on pet slot " + offset);
            }
            ushort equip = pet.PetEquip;
            pet.PetEquip = 0;
            pet.PetEquipLevel = 0;
            Writer writer = Session.Ack(Code.QA_UninstallPetEquipItem);
            writer.Write(offset);
            session.Send(writer);
            return string.Format("{0} drops {1} of pet {2} of pet slot {3}", character.Name, equip, pet.Index, offset);
        }

        /// <summary>
        /// Upgrades the equipment of the slot's deck pet to its next PetEquipLevel row for that
        /// row's money; no equipment, the last level or too little money is refused.
        /// </summary>
        private string CQ_UpgradePetEquipItem(Session session, Reader reader)
        {
            byte offset;
            reader.Read(out offset);
            Character character = session.Character;
            Item pet;
            if (false == deck(character).TryGetValue(offset, out pet) || 0 == pet.PetEquip || false == equipLevelTree.ContainsKey(pet.PetEquipLevel + 1))
            {
                return session.Refuse(Code.SA_UpgradePetEquipItem, World.ErrorUnknown, "no pet equipment to upgrade in pet slot " + offset);
            }
            long cost = equipLevelTree[pet.PetEquipLevel + 1];
            if (character.Money < cost)
            {
                return session.Refuse(Code.SA_UpgradePetEquipItem, World.ErrorUnknown, "not enough money " + character.Money + " for " + cost);
            }
            character.Money -= cost;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            pet.PetEquipLevel++;
            Writer writer = Session.Ack(Code.SA_UpgradePetEquipItem);
            writer.Write(offset);
            writer.Write(pet.PetEquipLevel);
            session.Send(writer);
            return string.Format("{0} upgrades {1} of pet {2} to level {3} for {4}, money {5}", character.Name, pet.PetEquip, pet.Index, pet.PetEquipLevel, cost, character.Money);
        }
    
        /// <summary>
        /// A deck pet's period as Logic.NFeature.NItem.Period reads it: endless, else the time left
        /// (days, hours, minutes, seconds as one number) and the end.
        /// </summary>
        private void writePeriod(Writer writer, Item pet)
        {
            DateTime end;
            writer.Write(false == endTree.TryGetValue(pet, out end));
            if (false == endTree.ContainsKey(pet))
            {
                return;
            }
            TimeSpan left = end - DateTime.Now;
            writer.Write(Math.Max(-1, left.Days * 1000000 + left.Hours * 10000 + left.Minutes * 100 + left.Seconds));
            if (TimeSpan.Zero <= left)
            {
                writer.Write(end);
            }
        }

        /// <summary>
        /// Extends the period of the slot's rental deck pet by a LabelPeriod row of its period type
        /// (its days from now or from the end still ahead, or endless) for the row's money; an
        /// endless pet, a row of another type or too little money is refused.
        /// </summary>
        private string CQ_ExtendPeriodFromPetDeck(Session session, Reader reader)
        {
            byte offset;
            ushort index;
            reader.Read(out offset);
            reader.Read(out index);
            Character character = session.Character;
            Item pet;
            Dictionary<string, string> row;
            if (false == deck(character).TryGetValue(offset, out pet) || false == endTree.ContainsKey(pet)
                || false == labelPeriodTree.TryGetValue(index, out row) || row["Type"] != periodTypeTree[pet.Index])
            {
                return session.Refuse(Code.SA_ExtendPeriodFromPetDeck, World.ErrorUnknown, "no rental pet in pet slot " + offset + " for period " + index);
            }
            long cost = long.Parse(row["ExtendCost.Money"]);
            if (character.Money < cost)
            {
                return session.Refuse(Code.SA_ExtendPeriodFromPetDeck, World.ErrorUnknown, "not enough money " + character.Money + " for " + cost);
            }
            character.Money -= cost;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            string term;
            if ("true" == row["ExtendDate.Infinite"].ToLowerInvariant())
            {
                endTree.Remove(pet);
                term = "endless";
            }
            else
            {
                DateTime from = endTree[pet] > DateTime.Now ? endTree[pet] : DateTime.Now;
                endTree[pet] = from.AddDays(int.Parse(row["ExtendDate.Day"]));
                term = "until " + endTree[pet].ToString("yyyy-MM-dd HH:mm");
            }
            Writer writer = Session.Ack(Code.SA_ExtendPeriodFromPetDeck);
            writer.Write(offset);
            writePeriod(writer, pet);
            session.Send(writer);
            return string.Format("{0} extends pet {1} of pet slot {2} by {3} ({4} days) for {5}: {6}, money {7}", character.Name, pet.Index, offset, row["Code"], row["ExtendDate.Day"], cost, term, character.Money);
        }

        /// <summary>
        /// Uses a pet period extension item of the bag on a bag rental pet whose period has ended
        /// (the popup's confirm: the extension item, then the pet): one item is taken (an item
        /// transaction) and the pet's period runs its ItemPeriod row's term days from now; the
        /// answer names the pet and its period. Anything else is refused.
        /// </summary>
        private string QA_UsePetPeriodExtension(Session session, Reader reader)
        {
            ulong itemNo;
            ulong petNo;
            reader.Read(out itemNo);
            reader.Read(out petNo);
            Character character = session.Character;
            Item item = Items.Search(character.Bag, itemNo);
            Item pet = Items.Search(character.Bag, petNo);
            string code;
            if (null == item || false == extensionTree.TryGetValue(item.Index, out code) || null == pet || false == endTree.ContainsKey(pet)
                || endTree[pet] > DateTime.Now)
            {
                return session.Refuse(Code.QA_UsePetPeriodExtension, World.ErrorUnknown, "no pet " + petNo + " whose period has ended for item " + itemNo);
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, item, 1, transaction);
            transaction.Send(session);
            endTree[pet] = DateTime.Now.AddDays(termTree[code]);
            Writer writer = Session.Ack(Code.QA_UsePetPeriodExtension);
            writer.Write(pet.No);
            writePeriod(writer, pet);
            session.Send(writer);
            return string.Format("{0} extends pet {1} by {2} ({3} days) with {4}: until {5}, {6} left", character.Name, pet.Index, code, termTree[code], item.Index, endTree[pet].ToString("yyyy-MM-dd HH:mm"), Items.Total(character, item.Index));
        }
    }
}
