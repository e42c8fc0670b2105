// Stands in for the game server's user part (Logic.NProtocol.NState.NRun.NUser) for the pet tab's
// settings: the rate of the character's HP and MP auto potions, an AutoPotion row, kept with the
// character and sent back at its next field join; the buff potion of a deck pet whose Dummy row's
// Pet.Function.BuffPotion is on, a bag item of the Item sheet's BuffPotion.PetSkill, registered and
// cleared; likewise the buff skill of a deck pet whose Pet.Function.Buff is on, a BuffSkill row of
// the Skill sheet that the character learned; the set buff skill of a deck pet whose PetSetOption
// row's tier for the deck's pets of its set has UseSetBuff; the deck's fever buff turned on or off
// where such a tier has UseFeverBuff. It also takes the direction keys a character holds (CN_KeyDown),
// kept so that the server knows which ones the player still presses (the tutorial lets go of all of them).
// The account's cristals after a lobby slot buy go to the lobby's screen (SN_ChangeCrystal). The account's
// blessing: for each character's slot, the CharacterSlotAbility row of that slot's highest tier whose level
// the character has reached, its Blessing row; written at the field's join and sent again when a level
// changes it (SN_UpdateBlessing). A character's elite ticket spent goes to each friend who plays
// (SN_FriendChangeTicket), whose elite room's invite then lists only friends with a ticket left.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;
using EKey = Logic.NPerform.NGame.NUser.CN_KeyDown.EType;

namespace GameServer.Parts
{
    public class User : IPart
    {
        // The direction keys each character holds, by character number.
        private readonly Dictionary<long, HashSet<EKey>> heldTree = new Dictionary<long, HashSet<EKey>>();

        /// <summary>
        /// The AutoPotion sheet's rows by index: their rate.
        /// </summary>
        private Dictionary<ushort, string> rateTree = new Dictionary<ushort, string>();

        private Server server;
        /// <summary>
        /// The Dummy sheet's pets that use buff potions (by code), the Item sheet's buff potions
        /// that pets use (by index), and each deck pet's registered buff potion.
        /// </summary>
        private HashSet<string> buffPotionPets = new HashSet<string>();
        private HashSet<ushort> petBuffPotions = new HashSet<ushort>();
        private Dictionary<Item, ushort> buffItemTree = new Dictionary<Item, ushort>();
        /// <summary>
        /// The Dummy sheet's pets that use buff skills (by code), the Skill sheet's buff skills,
        /// and each deck pet's registered buff skill.
        /// </summary>
        private HashSet<string> buffSkillPets = new HashSet<string>();
        private HashSet<ushort> buffSkills = new HashSet<ushort>();
        private Dictionary<Item, ushort> buffSkillTree = new Dictionary<Item, ushort>();
        /// <summary>
        /// The Dummy sheet's pets' sets (by code), the PetSetOption sheet's rows (by code), each
        /// deck pet's registered set buff skill and each character's fever buff switch.
        /// </summary>
        private Dictionary<string, string> petSetTree = new Dictionary<string, string>();
        private Dictionary<string, Dictionary<string, string>> setOptionTree = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<Item, ushort> buffSetSkillTree = new Dictionary<Item, ushort>();
        private Dictionary<long, bool> feverTree = new Dictionary<long, bool>();

        // By slot, each CharacterSlotAbility tier: the level it needs and its Blessing row's index;
        // and the blessing last written for each account.
        private readonly Dictionary<int, List<KeyValuePair<int, ushort>>> slotAbilityTree = new Dictionary<int, List<KeyValuePair<int, ushort>>>();
        private readonly Dictionary<Account, string> blessingTree = new Dictionary<Account, string>();

        public void Register(Server server)
        {
            this.server = server;
            Dictionary<string, ushort> blessingIndexTree = new Dictionary<string, ushort>();
            foreach (Dictionary<string, string> row in Sheet.Read("Blessing"))
            {
                blessingIndexTree[row["Code"]] = ushort.Parse(row["Index"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("CharacterSlotAbility"))
            {
                List<KeyValuePair<int, ushort>> tiers = new List<KeyValuePair<int, ushort>>();
                string level;
                for (int i = 0; row.TryGetValue("Character[" + i + "].RequiredLevel", out level) && 0 < level.Length; i++)
                {
                    tiers.Add(new KeyValuePair<int, ushort>(int.Parse(level), blessingIndexTree[row["Character[" + i + "].Blessing"]]));
                }
                slotAbilityTree[int.Parse(row["SlotIndex"])] = tiers;
            }
            server.Game(Code.CN_KeyDown, CN_KeyDown);
            foreach (Dictionary<string, string> row in Sheet.Read("Dummy"))
            {
                if ("true" == row["Pet.Function.BuffPotion"].ToLowerInvariant())
                {
                    buffPotionPets.Add(row["Code"]);
                }
                if ("true" == row["Pet.Function.Buff"].ToLowerInvariant())
                {
                    buffSkillPets.Add(row["Code"]);
                }
                if (0 < row["Pet.PetSetOption"].Length)
                {
                    petSetTree[row["Code"]] = row["Pet.PetSetOption"];
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                if ("true" == row["BuffPotion.PetSkill"].ToLowerInvariant())
                {
                    petBuffPotions.Add(ushort.Parse(row["Index"]));
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Skill"))
            {
                if ("true" == row["BuffSkill"].ToLowerInvariant())
                {
                    buffSkills.Add(ushort.Parse(row["Index"]));
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("PetSetOption"))
            {
                setOptionTree[row["Code"]] = row;
            }
            server.Game(Code.QA_PetBuffSetSkillRegist, QA_PetBuffSetSkillRegist);
            server.Game(Code.QA_PetBuffSetSkillRegistClear, QA_PetBuffSetSkillRegistClear);
            server.Game(Code.QA_PetFeverRegist, QA_PetFeverRegist);
            server.Game(Code.QA_PetBuffSkillRegist, QA_PetBuffSkillRegist);
            server.Game(Code.QA_PetBuffSkillRegistClear, QA_PetBuffSkillRegistClear);
            server.Game(Code.QA_PetBuffItemRegist, QA_PetBuffItemRegist);
            server.Game(Code.QA_PetBuffItemRegistClear, QA_PetBuffItemRegistClear);
            foreach (Dictionary<string, string> row in Sheet.Read("AutoPotion"))
            {
                rateTree[ushort.Parse(row["Index"])] = row["Rate"];
            }
            server.Game(Code.QA_HpPotionUseRate, QA_HpPotionUseRate);
            server.Game(Code.QA_MpPotionUseRate, QA_MpPotionUseRate);
        }

        private string QA_HpPotionUseRate(Session session, Reader reader)
        {
            return potionUseRate(session, reader, Code.QA_HpPotionUseRate, "HP");
        }

        private string QA_MpPotionUseRate(Session session, Reader reader)
        {
            return potionUseRate(session, reader, Code.QA_MpPotionUseRate, "MP");
        }

        /// <summary>
        /// The HP or MP auto potion of the character is used at the rate of an AutoPotion row; a
        /// row the sheet lacks is refused. The answer names the row.
        /// </summary>
        private string potionUseRate(Session session, Reader reader, uint code, string kind)
        {
            ushort index;
            reader.Read(out index);
            Character character = session.Character;
            if (null == character || false == rateTree.ContainsKey(index))
            {
                return session.Refuse(code, World.ErrorUnknown, "no auto potion rate " + index);
            }
            if (Code.QA_HpPotionUseRate == code)
            {
                character.HpAutoPotion = index;
            }
            else
            {
                character.MpAutoPotion = index;
            }
            Writer writer = Session.Ack(code);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} uses its {1} auto potion at {2}% (row {3})", character.Name, kind, rateTree[index], index);
        }
    
        /// <summary>
        /// The deck pet of the slot if it uses buff potions, else null.
        /// </summary>
        private Item buffPotionPet(Character character, byte slot)
        {
            Item pet = null == character ? null : server.Part<Pet>().DeckPet(character, slot);
            return null != pet && buffPotionPets.Contains(Items.RowTree[pet.Index].PetDummy) ? pet : null;
        }

        /// <summary>
        /// Registers a buff potion that pets use, which the bag holds, for the slot's pet; a pet
        /// that uses none, another item or one the bag lacks is refused.
        /// </summary>
        private string QA_PetBuffItemRegist(Session session, Reader reader)
        {
            byte slot;
            ushort index;
            reader.Read(out slot);
            reader.Read(out index);
            Character character = session.Character;
            Item pet = buffPotionPet(character, slot);
            if (null == pet || false == petBuffPotions.Contains(index) || 0 == Items.Total(character, index))
            {
                return session.Refuse(Code.QA_PetBuffItemRegist, World.ErrorUnknown, "no buff potion " + index + " for pet slot " + slot);
            }
            buffItemTree[pet] = index;
            Writer writer = Session.Ack(Code.QA_PetBuffItemRegist);
            writer.Write(slot);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} registers buff potion {1} for pet {2} of pet slot {3}", character.Name, index, pet.Index, slot);
        }

        /// <summary>
        /// Clears the buff potion of the slot's pet; a pet that uses none is refused.
        /// </summary>
        private string QA_PetBuffItemRegistClear(Session session, Reader reader)
        {
            byte slot;
            reader.Read(out slot);
            Character character = session.Character;
            Item pet = buffPotionPet(character, slot);
            if (null == pet)
            {
                return session.Refuse(Code.QA_PetBuffItemRegistClear, World.ErrorUnknown, "no pet using buff potions in pet slot " + slot);
            }
            buffItemTree.Remove(pet);
            Writer writer = Session.Ack(Code.QA_PetBuffItemRegistClear);
            writer.Write(slot);
            session.Send(writer);
            return string.Format("{0} clears the buff potion of pet {1} of pet slot {2}", character.Name, pet.Index, slot);
        }
    
        /// <summary>
        /// The deck pet of the slot if it uses buff skills, else null.
        /// </summary>
        private Item buffSkillPet(Character character, byte slot)
        {
            Item pet = null == character ? null : server.Part<Pet>().DeckPet(character, slot);
            return null != pet && buffSkillPets.Contains(Items.RowTree[pet.Index].PetDummy) ? pet : null;
        }

        /// <summary>
        /// Registers a buff skill that the character learned for the slot's pet; a pet that uses
        /// none, another skill or one not learned is refused.
        /// </summary>
        private string QA_PetBuffSkillRegist(Session session, Reader reader)
        {
            byte slot;
            ushort index;
            reader.Read(out slot);
            reader.Read(out index);
            Character character = session.Character;
            Item pet = buffSkillPet(character, slot);
            if (null == pet || false == buffSkills.Contains(index) || false == server.Part<Skill>().Learned(character, index))
            {
                return session.Refuse(Code.QA_PetBuffSkillRegist, World.ErrorUnknown, "no buff skill " + index + " for pet slot " + slot);
            }
            buffSkillTree[pet] = index;
            Writer writer = Session.Ack(Code.QA_PetBuffSkillRegist);
            writer.Write(slot);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} registers buff skill {1} for pet {2} of pet slot {3}", character.Name, index, pet.Index, slot);
        }

        /// <summary>
        /// Clears the buff skill of the slot's pet; a pet that uses none is refused.
        /// </summary>
        private string QA_PetBuffSkillRegistClear(Session session, Reader reader)
        {
            byte slot;
            reader.Read(out slot);
            Character character = session.Character;
            Item pet = buffSkillPet(character, slot);
            if (null == pet)
            {
                return session.Refuse(Code.QA_PetBuffSkillRegistClear, World.ErrorUnknown, "no pet using buff skills in pet slot " + slot);
            }
            buffSkillTree.Remove(pet);
            Writer writer = Session.Ack(Code.QA_PetBuffSkillRegistClear);
            writer.Write(slot);
            session.Send(writer);
            return string.Format("{0} clears the buff skill of pet {1} of pet slot {2}", character.Name, pet.Index, slot);
        }
    
        /// <summary>
        /// Whether the pet's set, at the tier of the deck's pets of that set, has the use
        /// (UseSetBuff or UseFeverBuff) on.
        /// </summary>
        private bool setUses(Character character, Item pet, string use)
        {
            string set;
            Dictionary<string, string> row;
            if (null == pet || false == petSetTree.TryGetValue(Items.RowTree[pet.Index].PetDummy, out set) || false == setOptionTree.TryGetValue(set, out row))
            {
                return false;
            }
            int count = 0;
            for (byte slot = 0; slot < Pet.SlotCount; slot++)
            {
                Item each = server.Part<Pet>().DeckPet(character, slot);
                string eachSet;
                if (null != each && petSetTree.TryGetValue(Items.RowTree[each.Index].PetDummy, out eachSet) && eachSet == set)
                {
                    count++;
                }
            }
            for (int i = 0; row.ContainsKey("Set[" + i + "].Count"); i++)
            {
                if (count.ToString() == row["Set[" + i + "].Count"])
                {
                    return "true" == row["Set[" + i + "]." + use].ToLowerInvariant();
                }
            }
            return false;
        }

        /// <summary>
        /// Registers a learned buff skill as the set buff skill of the slot's pet whose set uses
        /// one; another pet, skill or one not learned is refused.
        /// </summary>
        private string QA_PetBuffSetSkillRegist(Session session, Reader reader)
        {
            byte slot;
            ushort index;
            reader.Read(out slot);
            reader.Read(out index);
            Character character = session.Character;
            Item pet = null == character ? null : server.Part<Pet>().DeckPet(character, slot);
            if (false == setUses(character, pet, "UseSetBuff") || false == buffSkills.Contains(index) || false == server.Part<Skill>().Learned(character, index))
            {
                return session.Refuse(Code.QA_PetBuffSetSkillRegist, World.ErrorUnknown, "no set buff skill " + index + " for pet slot " + slot);
            }
            buffSetSkillTree[pet] = index;
            Writer writer = Session.Ack(Code.QA_PetBuffSetSkillRegist);
            writer.Write(slot);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} registers set buff skill {1} for pet {2} of pet slot {3}", character.Name, index, pet.Index, slot);
        }

        /// <summary>
        /// Clears the set buff skill of the slot's pet; a pet whose set uses none is refused.
        /// </summary>
        private string QA_PetBuffSetSkillRegistClear(Session session, Reader reader)
        {
            byte slot;
            reader.Read(out slot);
            Character character = session.Character;
            Item pet = null == character ? null : server.Part<Pet>().DeckPet(character, slot);
            if (false == setUses(character, pet, "UseSetBuff"))
            {
                return session.Refuse(Code.QA_PetBuffSetSkillRegistClear, World.ErrorUnknown, "no pet using a set buff skill in pet slot " + slot);
            }
            buffSetSkillTree.Remove(pet);
            Writer writer = Session.Ack(Code.QA_PetBuffSetSkillRegistClear);
            writer.Write(slot);
            session.Send(writer);
            return string.Format("{0} clears the set buff skill of pet {1} of pet slot {2}", character.Name, pet.Index, slot);
        }

        /// <summary>
        /// Turns the deck's fever buff on or off; turning it on without a deck pet whose set uses
        /// the fever buff is refused.
        /// </summary>
        private string QA_PetFeverRegist(Session session, Reader reader)
        {
            bool enable;
            reader.Read(out enable);
            Character character = session.Character;
            bool unlocked = false;
            for (byte slot = 0; null != character && slot < Pet.SlotCount; slot++)
            {
                unlocked |= setUses(character, server.Part<Pet>().DeckPet(character, slot), "UseFeverBuff");
            }
            if (null == character || (enable && false == unlocked))
            {
                return session.Refuse(Code.QA_PetFeverRegist, World.ErrorUnknown, "no pet set using the fever buff");
            }
            feverTree[character.No] = enable;
            Writer writer = Session.Ack(Code.QA_PetFeverRegist);
            writer.Write(enable);
            session.Send(writer);
            return string.Format("{0} turns the pets' fever buff {1}", character.Name, enable ? "on" : "off");
        }

        /// <summary>
        /// A direction key pressed or let go (a byte of CN_KeyDown.EType, then down or not): the
        /// character's held keys follow. No answer.
        /// </summary>
        private string CN_KeyDown(Session session, Reader reader)
        {
            byte key;
            bool down;
            reader.Read(out key);
            reader.Read(out down);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return "no character in the field";
            }
            if (key >= (byte)EKey.__MAX__)
            {
                return string.Format("{0} names no direction key {1}", character.Name, key);
            }
            HashSet<EKey> held;
            if (!heldTree.TryGetValue(character.No, out held))
            {
                heldTree[character.No] = held = new HashSet<EKey>();
            }
            if (down)
            {
                held.Add((EKey)key);
            }
            else
            {
                held.Remove((EKey)key);
            }
            return string.Format("{0} {1} {2}, holds {3}", character.Name, down ? "presses" : "lets go of", (EKey)key, 0 == held.Count ? "none" : string.Join(",", held));
        }

        /// <summary>
        /// The account's blessing as NProperty.Blessing reads it: its nodes (a byte count and each
        /// Blessing row's index), no bonus nodes, no grade.
        /// </summary>
        public void WriteBlessing(Writer writer, Account account)
        {
            List<ushort> nodes = new List<ushort>();
            for (int i = 0; i < account.CharacterList.Count; i++)
            {
                List<KeyValuePair<int, ushort>> tiers;
                if (slotAbilityTree.TryGetValue(i + 1, out tiers))
                {
                    List<KeyValuePair<int, ushort>> reached = tiers.FindAll(tier => account.CharacterList[i].Level >= tier.Key);
                    if (0 < reached.Count)
                    {
                        nodes.Add(reached[reached.Count - 1].Value);
                    }
                }
            }
            blessingTree[account] = string.Join(",", nodes);
            writer.Write((byte)nodes.Count);
            foreach (ushort node in nodes)
            {
                writer.Write(node);
            }
            writer.Write((byte)0);
            writer.Write((ushort)0);
        }

        /// <summary>
        /// After a character's level changed: NUser.SN_UpdateBlessing with the account's blessing
        /// when that changed it. Returns its nodes, or null.
        /// </summary>
        public string UpdateBlessing(Session session)
        {
            string old;
            blessingTree.TryGetValue(session.Account, out old);
            Writer writer = Session.Ack(Code.SN_UpdateBlessing);
            WriteBlessing(writer, session.Account);
            if (old == blessingTree[session.Account])
            {
                return null;
            }
            session.Send(writer);
            return blessingTree[session.Account];
        }

        /// <summary>
        /// NUser.SN_FriendChangeTicket to each friend of the session's character who plays: the
        /// character's number, channel, name, job, level, world, its account's logout time and its
        /// elite tickets left (as the friend list's SN_FriendOnline). Returns how many were told.
        /// </summary>
        public int FriendChangeTicket(Session session)
        {
            Character character = session.Character;
            List<Session> friends = server.Sessions(EKind.Game).FindAll(other => other != session && null != other.Character && server.Part<Friend>().AreFriends(other.Character, character));
            foreach (Session friend in friends)
            {
                Writer writer = new Writer(Code.SN_FriendChangeTicket);
                writer.Write((ulong)character.No);
                writer.Write(session.Channel.ChannelIndex);
                writer.Write(character.Name);
                writer.Write(character.Job);
                writer.Write(character.Level);
                writer.Write((int)character.World);
                writer.Write(session.Account.LastLogoutTime);
                writer.Write(server.Part<Elite>().TicketsLeft(character));
                friend.Send(writer);
            }
            return friends.Count;
        }

        /// <summary>
        /// NUser.SN_ChangeCrystal: the account's cristals after a change, as the lobby's character
        /// select shows them (its OnChangeCrystal; the lobby's OnAdjustCash shows nothing).
        /// </summary>
        public void ChangeCrystal(Session session)
        {
            Writer writer = new Writer(Code.SN_ChangeCrystal);
            writer.Write(session.Account.Cash);
            session.Send(writer);
        }
    }
}
