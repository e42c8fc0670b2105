/*
 * Orders two items by the Index of their flyweight, ascending, so the lower index sorts first.
 */
using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NStorage {

    /// <summary>
    /// The lower, the first one
    /// </summary>
    public class CompareIndex : ICompare {

        public CompareIndex() {}

        public int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2) {
            // Equal indexes give 0.
            return item1.Base.Flyweight.Index.CompareTo(item2.Base.Flyweight.Index);
        }
    }
}
