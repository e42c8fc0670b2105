using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NStorage {

    /// <summary>
    /// The lower, the first one
    /// </summary>
    public class CompareCount : ICompare {

        public CompareCount() {}

        public int Compare(Item item1, Item item2) {
            int count1 = Item.GetStackCount(item1);
            int count2 = Item.GetStackCount(item2);
            // Compares by stack count only, so items with equal counts return 0 and keep no fixed
            // order here.
            return count1.CompareTo(count2);
        }
    }
}
