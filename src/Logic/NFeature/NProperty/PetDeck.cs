/*
 * Models a deck of pet slots and the pet set bonuses they activate. Deserialize reads each slot,
 * stores it by offset and calls InsertSetTree, which counts how many deck pets share a set option
 * and keeps the set element matching that count. RemoveSetTree undoes one insertion. Slot
 * properties read the item's pet flags and, for set and fever buffs, the current user's deck
 * SetTree, so their answers depend on that deck's counts matching its slots.
 */
using System.Collections.Generic;
using System.Xml;
using Item = Logic.NFeature.Item;
using IAgent = Logic.NFeature.IAgent;


namespace Logic.NFeature.NProperty
{
    public class PetDeck
    {
        /// <summary>
        /// One pet position: the byte offset that keys it in the deck, the pet item, its agent if
        /// any, and indices for its buff skill, set buff skill and buff potion.
        /// </summary>
        public class Slot
        {
            public byte offset;
            public Item item;
            public IAgent petAgent;

            public Slot()
            {
            }

            public bool IsUnlockBuff
            {
                get { return item.Base.Flyweight.Pet.DummyCode.Pet.Function.Buff; }
            }

            public ushort buffSkillIndex = 0;
            public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight BuffSkill
            {
                get { return Static.Entity.User.SkillDeck.SearchRoot(buffSkillIndex); }
            }

            public bool IsUnlockBuffPotion
            {
                get { return item.Base.Flyweight.Pet.DummyCode.Pet.Function.BuffPotion; }
            }

            public bool IsUnlockSetBuff
            {
                get
                {
                    // Returns false at the first missing link: no set option on the pet, no entry
                    // for it in the user's deck, or no set element for the current count. Only
                    // after that does the UseSetBuff flag decide. The lookup goes through the
                    // user's deck, not necessarily the deck holding this slot.
                    if (item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption == null)
                        return false;

                    PetDeck.Set set = null;
                    Static.Entity.User.PetDeck.SetTree.TryGetValue(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set);

                    if (set == null)
                        return false;

                    if (set.flyweight == null)
                        return false;

                    if (set.flyweight.UseSetBuff == false)
                        return false;

                    return true;
                }
            }

            /// <summary>
            /// Same lookup as IsUnlockSetBuff without the UseSetBuff test, so it is true whenever a
            /// set element exists, even one that does not enable the set buff.
            /// </summary>
            public bool IsSetBuffCheck
            {
                get
                {
                    if (item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption == null)
                        return false;

                    PetDeck.Set set = null;
                    Static.Entity.User.PetDeck.SetTree.TryGetValue(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set);

                    if (set == null)
                        return false;

                    if (set.flyweight == null)
                        return false;

                    return true;
                }
            }

            public ushort buffItemIndex = 0;
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight BuffPotion
            {
                get { return Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(buffItemIndex); }
            }

            public ushort buffSetSkillIndex = 0;
            public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight SetBuffSkill
            {
                get { return Static.Entity.User.SkillDeck.SearchRoot(buffSetSkillIndex); }
            }

            /// <summary>
            /// Mirrors IsUnlockSetBuff but tests UseFeverBuff on the set element instead.
            /// </summary>
            public bool IsUnlockFeverBuff
            {
                get
                {
                    if (item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption == null)
                        return false;

                    PetDeck.Set set = null;
                    Static.Entity.User.PetDeck.SetTree.TryGetValue(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set);

                    if (set == null)
                        return false;

                    if (set.flyweight == null)
                        return false;

                    if (set.flyweight.UseFeverBuff == false)
                        return false;

                    return true;
                }
            }

            /// <summary>
            /// Same chain as IsUnlockFeverBuff without the flag test.
            /// </summary>
            public bool IsFeverBuffCheck
            {
                get
                {
                    if (item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption == null)
                        return false;

                    PetDeck.Set set = null;
                    Static.Entity.User.PetDeck.SetTree.TryGetValue(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set);

                    if (set == null)
                        return false;

                    if (set.flyweight == null)
                        return false;

                    return true;
                }
            }
        };
        /// <summary>
        /// Running tally for one set option: how many deck pets carry it and the set element chosen
        /// for that count.
        /// </summary>
        public class Set
        {
            public int count;
            public Logic.NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight.Set flyweight;

            public Set()
            {
            }
        }

        SortedDictionary<byte, Slot> slotTree = new SortedDictionary<byte, Slot>();
        Dictionary<Logic.NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight, Set> setTree = new Dictionary<NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight, Set>();

        public PetDeck()
        {
        }

        public SortedDictionary<byte, Slot> SlotTree
        {
            get { return slotTree; }
        }

        public Dictionary<Logic.NTable.NFlyweight.NItem.PetSetOption.BinaryFlyweight, Set> SetTree
        {
            get { return setTree; }
        }

        public bool EnableFeverBuff { get; set; }

        public float ForceCallAccum
        {
		    get;
		    set;
	    }

        public void Clear()
        {
            slotTree.Clear();
            setTree.Clear();
            ForceCallAccum = 0;
        }

        /// <summary>
        /// Adds one pet to its set tally. For example, the first pet with option S creates an entry
        /// with count 1 and element GetSetElement(1); a second pet with S raises the count to 2 and
        /// replaces the element with GetSetElement(2). Pets without a set option are ignored.
        /// </summary>
        public void InsertSetTree(Item item)
        {
            if (item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption == null) return;

            PetDeck.Set set;
            if (setTree.TryGetValue(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set))
            {
                ++set.count;
                set.flyweight = item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption.GetSetElement(set.count);
            }
            else
            {
                set = new PetDeck.Set();
                set.count = 1;
                set.flyweight = item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption.GetSetElement(set.count);
                setTree.Add(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, set);
            }
        }
        /// <summary>
        /// Reverses InsertSetTree: a count of 2 drops to 1 and takes GetSetElement(1), and at 0 the
        /// entry is removed, so SetTree never holds a zero count. A pet whose option has no entry
        /// is ignored.
        /// </summary>
        public void RemoveSetTree(Item item)
        {
            if (item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption == null) return;

            PetDeck.Set set;
            if (setTree.TryGetValue(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption, out set) == false) return;

            --set.count;
            if (0 < set.count)
            {
                set.flyweight = item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption.GetSetElement(set.count);
            }
            else
            {
                setTree.Remove(item.Base.Flyweight.Pet.DummyCode.Pet.PetSetOption);
            }
        }
        /// <summary>
        /// Slots are appended without clearing first, and Add throws if an offset already exists,
        /// so reading the same offsets into a filled deck fails unless Clear runs in between.
        /// </summary>
        public void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool result;

            bool bEnableF;
            result = reader.Read(out bEnableF);
            Logic.NSystem.Static.Trace.Assert(result, string.Empty);
            EnableFeverBuff = bEnableF;

            byte size;
            result = reader.Read(out size);
            Logic.NSystem.Static.Trace.Assert(result, string.Empty);
            for (byte i = 0; i < size; ++i)
            {
                PetDeck.Slot slot = new PetDeck.Slot();
                result = reader.Read(out slot.offset);
                Logic.NSystem.Static.Trace.Assert(result, string.Empty);
                // The item reads its own fields from the same reader, so it must come between the
                // offset and the three buff indices.
                slot.item = new Item(reader);
                slot.item.IsNew = false;
                Logic.NSystem.Static.Trace.Assert(null != slot.item, string.Empty);
                result = reader.Read(out slot.buffSkillIndex);
                Logic.NSystem.Static.Trace.Assert(result, string.Empty);

                result = reader.Read(out slot.buffSetSkillIndex);
                Logic.NSystem.Static.Trace.Assert(result, string.Empty);
                
                result = reader.Read(out slot.buffItemIndex);
                Logic.NSystem.Static.Trace.Assert(result, string.Empty);
                slot.petAgent = null;
                slotTree.Add(slot.offset, slot);
                InsertSetTree(slot.item);

                // Expiry tracking is registered only for the current user's own deck, not for
                // other decks read through this class.
                if (Static.Entity.User.PetDeck == this)
                    NExpirePeriod.Static.ExpirePeriod.Insert(NExpirePeriod.ExpirePeriod.Place.PetDeck, slot.item);
            }
        }
        /// <summary>
        /// Writes only the offset and item of each slot, in ascending offset order because slotTree
        /// is sorted; the fever flag, set tallies and buff indices are not written.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
            {
                foreach (Slot slot in slotTree.Values)
                {
                    xmlFormatter.Write("offset", slot.offset);
                    slot.item.Serialize(xmlWriter);
                }
            }
        }
    }
}
