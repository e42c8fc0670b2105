/*
 * Orders items by their flyweight's package index. The package equal to focusIndex goes first, and
 * the rest follow in ascending index order.
 */
using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NStorage {

    /// <summary>
    /// The lower, the first one
    /// </summary>
    public class ComparePackage : ICompare {
        
        private ushort focusIndex;
        public ComparePackage(ushort focusIndex) {
            this.focusIndex = focusIndex;
        }

        public int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2) {
            ushort packIndex1 = item1.Base.Flyweight.Package.Index.Value;
            ushort packIndex2 = item2.Base.Flyweight.Package.Index.Value;
            // Items in the same package count as equal.
            if (packIndex1 == packIndex2) { return 0; }
            // The focus test runs before the numeric one, so with focus 5, package 5 sorts before
            // package 2.
            if (packIndex1 == focusIndex) { return -1; }
            if (packIndex2 == focusIndex) { return  1; }
            if (packIndex1 > packIndex2) { return  1; }
            if (packIndex1 < packIndex2) { return -1; }
            return item1.Base.Flyweight.Code.CompareTo(item2.Base.Flyweight.Code);
        }
    }
}
