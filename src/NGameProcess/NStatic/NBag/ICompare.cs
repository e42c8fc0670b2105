/*
 * Ordering contract that compares two Package items and returns an int result.
 */
using static NGameObject.NObject.NStatic.NBag.Package;

namespace NGameProcess.NStatic.NBag
{
    public interface ICompare
    {
        int Compare(Item item1, Item item2);
    }
}
