/*
 * Keeps one compared equipment candidate per equipment part in a dictionary. A queue holds the
 * same objects in the order each part first appeared. Insert enqueues only parts that are new. For
 * a part already stored, Insert overwrites that same ComparedInfo object through Clone, so a
 * queued reference sees the newer item. Remove takes an entry out of the dictionary and marks it
 * IsValid false but leaves it in the queue, so Pop can still return it.
 */
namespace NGameObject.NObject.NField {
    using global::System.Collections.Generic;
    using Logic.NFeature;

    public class QuickEquipManager : IEnumerable<KeyValuePair<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, QuickEquipManager.ComparedInfo>> {

        Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, ComparedInfo> tree = null;
        /// <summary>
        /// Holds references to the same ComparedInfo objects stored in tree, not copies.
        /// </summary>
        Queue<ComparedInfo> queue = null;

        public QuickEquipManager( int visibleTime) {
            tree = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, ComparedInfo>();
            queue = new Queue<ComparedInfo>();
          
        }

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
            return this.tree.GetEnumerator();
        }

        public ComparedInfo VisibleInfo { get; set; }

        public bool IsChange { get; set; }

        /// <summary>
        /// Returns null rather than throwing when the queue is empty.
        /// </summary>
        public ComparedInfo Pop() {
            if (this.queue.Count == 0) return null;

            ComparedInfo info = this.queue.Dequeue();

            return info;
        }

        public int getQueueCount()
        {
            return this.queue.Count;
        }

        /// <summary>
        /// Returns null when no candidate is stored for the part.
        /// </summary>
        public ComparedInfo GetInfo(Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts) {
            ComparedInfo info = null;
            this.tree.TryGetValue(parts, out info);
            return info;
        }

        /// <summary>
        /// The same item always overwrites its entry, which refreshes its Overall. A different item
        /// replaces the entry only with a strictly higher Overall: against a stored 120, a new 120
        /// is dropped and a new 130 replaces it.
        /// </summary>
        public void Insert(Logic.NFeature.Item item, NGameProcess.NField.NFunction.CompareAbility.AbilityObject abilityObject, int overall) {
            string parts = item.Base.Flyweight.Equip.Parts.Code.Value;
            ComparedInfo newInfo = new ComparedInfo(item, abilityObject, overall);
            ComparedInfo result;
            bool exist = this.tree.TryGetValue(newInfo.Parts, out result);
            if (exist) {
                if (item == result.Item) {
                    result.Clone(newInfo);
                } else {
                    if (newInfo.Overall <= result.Overall) return;
                    result.Clone(newInfo);
                }
            } else {
                this.tree.Add(newInfo.Parts, newInfo);
                this.queue.Enqueue(newInfo);
            }
        }

        /// <summary>
        /// ComparedInfo does not override Equals, so ContainsValue scans every value by reference.
        /// Only the exact stored object is removed, by its Parts key.
        /// </summary>
        public void Remove(ComparedInfo info) {
            var exist = this.tree.ContainsValue(info);
            if (!exist) return;
            info.IsValid = false;
            this.tree.Remove(info.Parts);
        }

        /// <summary>
        /// Empties both collections without touching the IsValid flags of entries already handed
        /// out.
        /// </summary>
        public void Clear() {
            this.queue.Clear();
            this.tree.Clear();
        }

        public IEnumerator<KeyValuePair<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, ComparedInfo>> GetEnumerator() {
            return this.tree.GetEnumerator();
        }

        /// <summary>
        /// IsShow is reset to false by Clone, so a replaced candidate counts as not yet shown.
        /// IsValid is set to false only by Remove.
        /// </summary>
        public class ComparedInfo {

            public bool IsShow = false;
            public bool IsValid = true;

            public ComparedInfo(Logic.NFeature.Item item, NGameProcess.NField.NFunction.CompareAbility.AbilityObject abilityObject, int overall) {
                this.Item = item;
                this.ItemNo = item.Base.ItemNo;
                this.Parts = item.Base.Flyweight.Equip.Parts;
                this.AbilityObject = abilityObject;
                this.Overall = overall;
            }

            public Logic.NFeature.Item Item { get; private set; }

            public ulong ItemNo { get; private set; }

            public Logic.NTable.NFlyweight.NItem.Parts.Flyweight Parts { get; private set; }

            public NGameProcess.NField.NFunction.CompareAbility.AbilityObject AbilityObject { get; private set; }

            public int Overall { get; private set; }

            public void Clone(ComparedInfo info) {
                this.IsShow = false;
                this.Item = info.Item;
                this.ItemNo = info.ItemNo;
                this.Parts = info.Parts;
                this.AbilityObject = info.AbilityObject;
                this.Overall = info.Overall;
            }
        }
    }
}
