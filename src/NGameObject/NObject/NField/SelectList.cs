/*
 * Keeps an ordered list of Items with no duplicates that can be enumerated directly. It also
 * tracks the item most recently added by Insert, and Remove and Clear reset that reference when
 * the item leaves the list.
 */
using System.Collections;
using System.Collections.Generic;
using Logic.NFeature;
using NGameObject.NObject.NField.NControl.NTransactionSet;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class SelectList : IEnumerable, IEnumerable<Item>
        {
            List<Item> _list = new List<Item>();
            Item _item = null;

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this._list.GetEnumerator();
            }

            public List<Item> List
            {
                get
                {
                    return this._list;
                }
            }

            public int Count
            {
                get
                {
                    return this._list.Count;
                }
            }

            public IEnumerator<Item> GetEnumerator()
            {
                return this._list.GetEnumerator();
            }

            public bool IsContains(Item item)
            {
                return this._list.Contains(item);
            }

            public bool Insert(Item item)
            {
                // Contains uses Item equality. Inserting A twice returns true and then false, and
                // Count stays at 1.
                if (this._list.Contains(item))
                    return false;

                _item = item;
                this._list.Add(item);

                return true;
            }

            public void Remove(Item item)
            {
                // Missing items are ignored. If A and then B were inserted, removing B sets _item
                // to null instead of going back to A.
                if (!this._list.Contains(item))
                    return;

                if (_item == item)
                    _item = null;

                this._list.Remove(item);
            }

            public void Clear()
            {
                this._list.Clear();
                _item = null;
            }
        }
    }
}
