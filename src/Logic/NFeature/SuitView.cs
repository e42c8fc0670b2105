/*
 * Holds the displayed equipment of a character: suit item indices, pets by slot with their level
 * and equipment tables, and jewel items placed into a jewel deck page. Deserialize reads three
 * counted sections in order, suits, then pets, then jewel slots. It resolves each index against
 * the static item tables as it goes.
 */
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using System.Collections.Generic;
using Flyweight = Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight;
using Swift.Infra.IO;

namespace Logic.NFeature
{
    public class SuitView
    {
        /// <summary>
        /// Each field is a table lookup resolved from an index in the pet section and stored as
        /// returned, with no null check.
        /// </summary>
        public class Pet
        {
            public BinaryFlyweight Flyweight;

            public Flyweight LevelFlyweight;
                        

            public BinaryFlyweight EquipFlyweight;

            public NTable.NFlyweight.NItem.PetEquipLevel.Flyweight EquipLevelFlyweight;
            
        }

        public List<int> suits;
        public Dictionary<int, Pet> treePets;
        public List<int> quickSlots;
        public NFeature.NProperty.JewelDeck.Page jewelDeck;

        public SuitView()
        {
            suits = new List<int>();
            treePets = new Dictionary<int, Pet>();
            quickSlots = new List<int>();
            jewelDeck = new NProperty.JewelDeck.Page();
        }

        /// <summary>
        /// Results are appended to the existing collections, so a second call on the same instance
        /// duplicates the suit indices.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            bool rc = true;

            int count;
            rc = reader.Read(out count);
            Swift.Infra.Trace.Assert(true == rc);

            // 1. suit|무조건다읽
            for (int element = 0; element < count; element++)
            {
                int suitIndex;
                rc = reader.Read(out suitIndex);
                Swift.Infra.Trace.Assert(true == rc);

                suits.Add(suitIndex);
            }

            count = 0;
            rc = reader.Read(out count);
            Swift.Infra.Trace.Assert(true == rc);
            
            // 2. pet|무조건 다읽
            for (int element = 0; element < count; element++)
            {
                byte petSlot;
                rc = reader.Read(out petSlot);
                Swift.Infra.Trace.Assert(true == rc);

                int petIndex;
                rc = reader.Read(out petIndex);
                Swift.Infra.Trace.Assert(true == rc);

                int levelIndex;
                rc = reader.Read(out levelIndex);
                Swift.Infra.Trace.Assert(true == rc);

                int equipPetIndex;
                rc = reader.Read(out equipPetIndex);
                Swift.Infra.Trace.Assert(true == rc);

                int equipLevelIndex;
                rc = reader.Read(out equipLevelIndex);
                Swift.Infra.Trace.Assert(true == rc);

                Pet data;
                // Entries are keyed by slot. A slot that appears twice reuses its entry, and the
                // later record overwrites all four lookups.
                bool rv = treePets.TryGetValue(petSlot, out data);

                if (false == rv)
                {
                    data = new Pet();
                    treePets.Add((int)petSlot, data);
                }

                data.Flyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(petIndex);
                data.LevelFlyweight = Logic.NTable.NFlyweight.NItem.PetLevel.Static.Instance.Container.SearchIndex(levelIndex);
                data.EquipFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(equipPetIndex);
                data.EquipLevelFlyweight = Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(equipLevelIndex);
            }

            int slotCount;

            rc = reader.Read(out slotCount);
            Swift.Infra.Trace.Assert(true == rc);

            for (int element = 0; element < slotCount; element++)
            {
                byte slotIndex;
                rc = reader.Read(out slotIndex);

                int itemNum;

                rc = reader.Read(out itemNum);
                Swift.Infra.Trace.Assert(true == rc);

                // The item number is read as an int but narrowed to ushort, so 70000 becomes 4464.
                Item item = new Item((ushort)itemNum);
                Swift.Infra.Trace.Assert(null != item.Base.Flyweight);

                NFeature.NProperty.JewelDeck.Slot slot = null;
                // Only slots already present in the page's slotTree receive the item. Records for
                // other slots are still read and then discarded, which keeps the reader positioned
                // correctly.
                if (true == jewelDeck.slotTree.TryGetValue(slotIndex, out slot))
                {
                    slot.item = item;
                }
            }
        }
    }
}
