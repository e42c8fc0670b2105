/*
 * Tracks items chosen in an item shop by keeping three stores in step: the inner field-level list
 * of items, a map from item number to stack count, and a map from list key index to item number.
 * Insert adds to all three and refuses an item already listed or whose item number already has a
 * count. Either Remove overload takes the matching entry out of all three. StackCount reads the
 * counts back.
 */
namespace NGameObject.NControl.NTransactionSet.NItemShop
{
    using Logic.NFeature;
    using NGameObject.NObject.NField.NControl;
    using System.Collections.Generic;

    public class SelectList
    {
        /// <summary>
        /// Holds the Item objects themselves; Count and IsContains both answer from it.
        /// </summary>
        private NGameObject.NObject.NField.NControl.SelectList itemlist = new NGameObject.NObject.NField.NControl.SelectList();
        /// <summary>
        /// Keyed by item number, so two Item objects with the same number cannot both be inserted.
        /// </summary>
        private Dictionary<ulong, int> stackCountTree = new Dictionary<ulong, int>();
        /// <summary>
        /// Maps the caller's list key index to an item number; Remove(ushort) goes through this map
        /// to find its item.
        /// </summary>
        private Dictionary<ushort, ulong> listKeyTree = new Dictionary<ushort, ulong>();

        public NGameObject.NObject.NField.NControl.SelectList ItemList
        {
            get
            {
                return this.itemlist;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers alter this list's mappings.
        /// </summary>
        public Dictionary<ushort, ulong> ListKeyTree
        {
            get
            {
                return this.listKeyTree;
            }
        }

        public int Count
        {
            get
            {
                return this.itemlist.Count;
            }
        }

        /// <summary>
        /// Empties the selection list, the stack counts and the list key mappings together.
        /// </summary>
        public void Clear()
        {
            this.itemlist.Clear();
            this.stackCountTree.Clear();
            this.listKeyTree.Clear();
        }

        /// <summary>
        /// Returns false and changes nothing if the item is already listed or its number already
        /// has a count; otherwise stores the item, then its count, then the key mapping.
        /// </summary>
        public bool Insert(ushort listKeyIndex, Logic.NFeature.Item item, int stackCount)
        {
            if (this.IsContains(item))
            {
                return false;
            }
            if (this.stackCountTree.ContainsKey(item.Base.ItemNo))
            {
                return false;
            }
            this.itemlist.Insert(item);
            this.stackCountTree.Add(item.Base.ItemNo, stackCount);
            // The key mapping is added only once the item is found again in the inner list by ==;
            // Dictionary.Add throws if listKeyIndex is already mapped.
            foreach (Logic.NFeature.Item listed in this.itemlist.List)
            {
                if (item == listed)
                {
                    this.listKeyTree.Add(listKeyIndex, item.Base.ItemNo);
                    break;
                }
            }
            return true;
        }

        public bool IsContains(Logic.NFeature.Item item)
        {
            return this.itemlist.IsContains(item);
        }

        public void Remove(Logic.NFeature.Item item)
        {
            if (!this.IsContains(item))
            {
                return;
            }
            if (!this.stackCountTree.ContainsKey(item.Base.ItemNo))
            {
                return;
            }
            // The key map is keyed by index, not item number, so the index holding this item
            // number is found by a linear scan over its values.
            ushort key = 0;
            using (Dictionary<ushort, ulong>.Enumerator enumerator = this.listKeyTree.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<ushort, ulong> current = enumerator.Current;
                    ulong value = current.Value;
                    if (item.Base.ItemNo == value)
                    {
                        key = current.Key;
                        break;
                    }
                }
            }
            this.listKeyTree.Remove(key);
            this.itemlist.Remove(item);
            this.stackCountTree.Remove(item.Base.ItemNo);
        }

        /// <summary>
        /// Finds the item number for the index, removes the first listed item with that number,
        /// then drops the mapping and the count.
        /// </summary>
        public void Remove(ushort listKeyIndex)
        {
            ulong itemNo = 0L;
            this.listKeyTree.TryGetValue(listKeyIndex, out itemNo);
            using (List<Logic.NFeature.Item>.Enumerator enumerator = this.itemlist.List.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Logic.NFeature.Item current = enumerator.Current;
                    if (itemNo == current.Base.ItemNo)
                    {
                        this.itemlist.Remove(current);
                        break;
                    }
                }
            }
            this.listKeyTree.Remove(listKeyIndex);
            this.stackCountTree.Remove(itemNo);
        }

        /// <summary>
        /// TryGetValue leaves 0 for an unknown item number, so an item that was never inserted
        /// reads as a count of 0.
        /// </summary>
        public int StackCount(ulong itemNo)
        {
            int stackCount = 0;
            this.stackCountTree.TryGetValue(itemNo, out stackCount);
            return stackCount;
        }
    }
}
