/*
 * Collects an item's display entries, keyed by code, and compares them with another ItemInfo.
 * Entries come in through Write, which stores every entry in NewTree and main-option entries also
 * in NewMainOptionTree. Compare marks each matching ValueData with its difference against the
 * other item. CompareMianoptionLow adds up values to tell whether this item's total is lower.
 * Enumerating an ItemInfo yields NewTree's pairs.
 */
using System.Collections;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl.NCommon
{
    public class ItemInfo : IEnumerable<KeyValuePair<string, IData>>
    {
        /// <summary>
        /// Set to true by Compare and never reset in this class.
        /// </summary>
        private bool isCompared = false;
        private int count = 0;
        private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = null;
        private Logic.NFeature.Item item = null;
        private Dictionary<string, IData> newMainOptionTree = null;
        private Dictionary<string, IData> newTree = null;

        /// <summary>
        /// Item stays null on this path, so an instance built this way cannot be the compared
        /// argument of Compare, which reads compared.item.Equip.
        /// </summary>
        public ItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int count)
        {
            this.isCompared = false;
            this.count = count;
            this.flyweight = flyweight;

            this.newMainOptionTree = new Dictionary<string, IData>();
            this.newTree = new Dictionary<string, IData>();
        }
        /// <summary>
        /// Flyweight is read from item.Base.Flyweight, so item must not be null.
        /// </summary>
        public ItemInfo(Logic.NFeature.Item item, int count)
        {
            this.isCompared = false;
            this.item = item;
            this.count = count;
            this.flyweight = item.Base.Flyweight;

            this.newMainOptionTree = new Dictionary<string, IData>();
            this.newTree = new Dictionary<string, IData>();
        }
        /// <summary>
        /// Both enumerators walk newTree, so a foreach over an ItemInfo never visits
        /// NewMainOptionTree separately.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.newTree.GetEnumerator();
        }
        public bool IsCompared
        {
            get { return this.isCompared; }
        }
        public int Count
        {
            get { return this.count; }
        }
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight
        {
            get { return this.flyweight; }
        }
        public Logic.NFeature.Item Item
        {
            get { return this.item; }
        }
        public Dictionary<string, IData> NewMainOptionTree
        {
            get { return this.newMainOptionTree; }
        }
        public Dictionary<string, IData> NewTree
        {
            get { return this.newTree; }
        }
        /// <summary>
        /// Duplicates are checked against newTree only. Because main-option entries go into both
        /// maps, NewMainOptionTree stays a subset of NewTree. On a duplicate code the method
        /// returns false and adds nothing to either map.
        /// </summary>
        public bool Write(IData info, bool isMainOption)
        {
            if (this.newTree.ContainsKey(info.Code) == true)
            {
                return false;
            }
            if (isMainOption == true)
            {
                this.newMainOptionTree.Add(info.Code, info);
            }
            this.newTree.Add(info.Code, info);

            return true;
        }
        /// <summary>
        /// On a miss, info is set to null and the method returns false.
        /// </summary>
        public bool Search(string code, out IData info)
        {
            if (this.newTree.ContainsKey(code) == false)
            {
                info = null;
                return false;
            }
            info = this.newTree[code];
            return true;
        }
        /// <summary>
        /// Sets IsCompared first. It then visits each non-description entry whose code is also
        /// found in compared. Entries with no match keep whatever ComparedValue they had before.
        /// </summary>
        public void Compare(ItemInfo compared, int multiplex) //비교군 대입
        {
            this.isCompared = true;
            if (compared.item.Equip.IsSealed == false)
            {
                foreach (KeyValuePair<string, IData> pair in this.newTree)
                {
                    string key = pair.Key;
                    IData value = pair.Value;
                    if (value.Type == EDataType.Description)
                    {
                        continue;
                    }
                    IData info = null;
                    bool isCompared = compared.Search(key, out info);
                    if (isCompared == false)
                    {
                        continue;
                    }
                    // Non-description entries on both sides are treated as ValueData.
                    ValueData dataA = value as ValueData;
                    ValueData dataB = info as ValueData;
                    // Example: this CombineValue is 15, multiplex is 2 and compared's value is 12,
                    // so the stored value is 15*2-12 = 18.
                    dataA.SetComparedValue((dataA.CombineValue * multiplex) - dataB.CombineValue);
                }
            }
            else
            {
                // When compared is sealed, its values are ignored and each matched entry stores
                // its own CombineValue (15 stays 15). Only entries whose code exists in compared
                // are set.
                foreach (KeyValuePair<string, IData> pair in this.newTree)
                {
                    string key = pair.Key;
                    IData value = pair.Value;
                    if (value.Type == EDataType.Description)
                    {
                        continue;
                    }
                    IData info = null;
                    bool isCompared = compared.Search(key, out info);
                    if (isCompared == false)
                    {
                        continue;
                    }
                    ValueData dataA = value as ValueData;
                    dataA.SetComparedValue(dataA.CombineValue);
                }
            }
        }
        /// <summary>
        /// Adds up CombineValue over every non-description entry in this tree. For compared, it
        /// adds only the codes also present here, so codes found only in compared do not count.
        /// Example: this 10+5=15 and compared matches 8+9=17, so it returns true. Equal totals
        /// return false.
        /// </summary>
        public bool CompareMianoptionLow(ItemInfo compared)
        {
            int cAllOptionValue = 0;
            int pAllOptionValue = 0;
            foreach (KeyValuePair<string, IData> pair in this.newTree)
            {
                string key = pair.Key;
                IData value = pair.Value;
                if (value.Type == EDataType.Description)
                {
                    continue;
                }
                ValueData dataA = value as ValueData;
                cAllOptionValue += dataA.CombineValue;
                IData info = null;
                bool isCompared = compared.Search(key, out info);
                if (isCompared == true)
                {
                    ValueData dataB = info as ValueData;
                    pAllOptionValue += dataB.CombineValue;
                }
            }
            if (cAllOptionValue < pAllOptionValue)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Plain difference: Compare with multiplex 1.
        /// </summary>
        public void Compare(ItemInfo compared) //비교군 대입
        {
            this.Compare(compared, 1);
        }
        /// <summary>
        /// Does exactly what Compare(compared, multiplex) does.
        /// </summary>
        public void SpecificCompare(ItemInfo compared, int multiplex)
        {
            this.Compare(compared, multiplex);
        }

        public IEnumerator<KeyValuePair<string, IData>> GetEnumerator()
        {
            return this.newTree.GetEnumerator();
        }
    }
}
