/*
 * Keeps one candidate ItemInfo per equipment part for comparison against what the user wears.
 * Insert stores the first item for a part and afterwards replaces it when CompareMianoptionLow on
 * the new info against the stored one returns true. Remove deletes an entry only for the exact
 * stored item. GetItem returns the entry, except for pendants and rings while fewer of that part
 * are equipped than its slot count.
 */
using System;
using System.Collections.Generic;
using NGameObject.NObject.NField.NControl.NCommon;
using Logic.NTable.NFlyweight.NItem;

namespace NGameObject.NObject.NField
{
    public class ComparedEquip
    {
        private Dictionary<Parts.Flyweight, ItemInfo> partsTree;

        public ComparedEquip()
        {
            this.partsTree = new Dictionary<Parts.Flyweight, ItemInfo>();
        }

        public ItemInfo GetItem(Parts.Flyweight parts)
        {
            ItemInfo info;
            bool result = this.partsTree.TryGetValue(parts, out info);

            if (false == result)
            {
                return null;
            }

            bool equipCheck = false;

            //장착하고 있는 게 2개면 안나와야 함. 펜던트, 반지만
            if (parts.Code.Value == "Pendant" || parts.Code.Value == "Ring")
            {
                // Counts equipped suit slots whose item has the same part code; the candidate is
                // returned once 2 pendants or 4 rings are worn, and with fewer it is withheld,
                // e.g. 1 pendant worn gives null.
                byte slotCount = 0;
                foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> suitPair in Logic.Static.Entity.User.Property.Suit.SlotTree)
                {
                    Logic.NFeature.Item item = suitPair.Value.Item;

                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight;
                    Parts.Flyweight itemPart = itemFlyweight.Equip.Parts;
                    
                    if (!parts.Code.Value.Equals(itemPart.Code.Value)) { continue; }

                    slotCount++;
                }

                if (parts.Code.Value == "Pendant")
                {
                    if (slotCount < 2)
                    {
                        equipCheck = true;
                    }
                }
                else
                {
                    if (slotCount < 4)
                    {
                        equipCheck = true;
                    }
                }
            }
            
            if(equipCheck) return null;

            return info;
        }

        public void Insert(ItemInfo info)
        {
            Parts.Flyweight parts = info.Item.Base.Flyweight.Equip.Parts;

            if (this.partsTree.ContainsKey(parts))
            {
                //전체 옵션 더함
                if(info.CompareMianoptionLow(this.partsTree[parts]))
                {
                    this.partsTree[parts] = info;
                }

                return;
            }

            //가장 낮은 데이터를 insert하라고 패치깔려있음
            this.partsTree.Add(parts, info);
        }

        /// <summary>
        /// Removing a different item of the same part leaves the stored candidate in place.
        /// </summary>
        public void Remove(Logic.NFeature.Item item)
        {
            Parts.Flyweight parts = item.Base.Flyweight.Equip.Parts;

            ItemInfo info;
            bool result = this.partsTree.TryGetValue(parts, out info);

            if (false == result)
            {
                return;
            }

            //아이템 인스턴스가 같지 않으면 지우면 안됨
            if (info.Item != item)
            {
                return;
            }

            this.partsTree.Remove(parts);
        }

        public void Clear()
        {
            this.partsTree.Clear();
        }
    }
}
