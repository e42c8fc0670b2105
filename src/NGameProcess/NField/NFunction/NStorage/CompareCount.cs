/*
 * Orders two items by stack count, ascending, so an item with the smaller stack sorts first.
 */
using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NStorage {

    /// <summary>
    /// The lower, the first one
    /// </summary>
    public class CompareCount : ICompare {

        public CompareCount() {}

        public int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2) {
            int count1 = Logic.NFeature.Item.GetStackCount(item1);
            int count2 = Logic.NFeature.Item.GetStackCount(item2);
            // Equal stack counts give 0.
            return count1.CompareTo(count2);
        }
    }
}
