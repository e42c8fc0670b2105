/*
 * Reorders the items of one bag package using a caller-chosen chain of comparers, then rebuilds
 * the package in that order. Each comparer class implements ICompare on a single key. Sort.Compare
 * tries them in list order and returns the first nonzero result, falling back to item handles when
 * every comparer ties. SortPackage finds the package from its table index through the global bag,
 * copies its items out, sorts them, clears the dictionary and puts each item back in sorted order.
 */
using System;
using System.Collections.Generic;
using TableSubLogic = Logic.NTable.NSubFlyweight;

namespace NGameProcess.NStatic.NBag
{
    #region Compare
    public class CompareCount : ICompare
    {
        public CompareCount()
        {
        }
        /// <summary>
        /// Ascending by stack count, so smaller stacks come first.
        /// </summary>
        public int Compare(NGameObject.NObject.NStatic.NBag.Package.Item item1, NGameObject.NObject.NStatic.NBag.Package.Item item2)
        {return item1.StackCount.CompareTo(item2.StackCount);}
    }
    public class CompareIndex : ICompare
    {
        public CompareIndex()
        {
        }
        public int Compare(NGameObject.NObject.NStatic.NBag.Package.Item item1, NGameObject.NObject.NStatic.NBag.Package.Item item2)
        {return item1.Flyweight.Index.CompareTo(item2.Flyweight.Index);
        }
    }
    public class CompareOrder : ICompare
    {
        public CompareOrder()
        {
        }
        /// <summary>
        /// Items without a SortOrder get int.MaxValue, which places them after every item that has
        /// an explicit order.
        /// </summary>
        private int GetOrder(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight f = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
        if (f.SortOrder == null)
        {return int.MaxValue;}
        return f.SortOrder.Order.Value;
        }
        public int Compare(NGameObject.NObject.NStatic.NBag.Package.Item item1, NGameObject.NObject.NStatic.NBag.Package.Item item2)
        {int order1 = GetOrder(item1.Flyweight);
        int order2 = GetOrder(item2.Flyweight);
        return order1.CompareTo(order2);
        }
    }
    public class ComparePackage : ICompare
    {
        private ushort focusIndex;
        /// <summary>
        /// The package index given here always sorts ahead of all other packages.
        /// </summary>
        public ComparePackage(ushort focusIndex)
        {this.focusIndex = focusIndex;
        }
        public int Compare(NGameObject.NObject.NStatic.NBag.Package.Item item1, NGameObject.NObject.NStatic.NBag.Package.Item item2)
        {ushort item1Index = item1.Flyweight.Package.Index.Value;
        ushort item2Index = item2.Flyweight.Package.Index.Value;
        if (item1Index == item2Index)
        {return 0;}
        // Example with focusIndex 3: an item in package 3 compared with one in package 1 returns
        // -1, so package 3 comes first; packages 1 and 5 then fall back to ascending index.
        if (item1Index == focusIndex)
        {return -1;}
        if (item2Index == focusIndex)
        {return +1;}
        if (item1Index > item2Index)
        {return +1;}
        if (item1Index < item2Index)
        {return -1;}
        return item1.Flyweight.Code.CompareTo(item2.Flyweight.Code);
        }
    }
    #endregion //Compare
    public static class Sort
    {
        private static int Compare(NGameObject.NObject.NStatic.NBag.Package.Item item1, NGameObject.NObject.NStatic.NBag.Package.Item item2, List<ICompare> listFunction)
        {foreach (ICompare function in listFunction)
        {int value = function.Compare(item1, item2);
        if (value == 0)
        {continue;}
        return value;
        }
        // When every comparer returns 0, the handle decides, so ties between distinct items still
        // get a fixed order even though List.Sort is not stable.
        return item1.Handle.CompareTo(item2.Handle);
        }
        public static void SortPackage(List<ICompare> listFunction, uint packageIndex)
        {Logic.NTable.NFlyweight.NItem.Package.Flyweight flyPackage = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex((ushort)packageIndex);
        NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(flyPackage.Place.Flyweight);
        NGameObject.NObject.NStatic.NBag.Package package = place.Search(flyPackage.Code.Value);
        // If the place holds no package with this code, the method returns and nothing is
        // reordered.
        if (package == null)
        {return;}
        List<NGameObject.NObject.NStatic.NBag.Package.Item> items = new List<NGameObject.NObject.NStatic.NBag.Package.Item>();
        foreach (KeyValuePair<uint, NGameObject.NObject.NStatic.NBag.Package.Item> kvp in package.DicItem)
        {items.Add(kvp.Value);
        }
        // Comparers are applied in list order, so earlier entries in listFunction take priority;
        // later ones only break ties.
        items.Sort((item1, item2) => Compare(item1, item2, listFunction));
        package.DicItem.Clear();
        foreach (NGameObject.NObject.NStatic.NBag.Package.Item item in items)
        {ulong handle = item.Handle;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Flyweight;
        int stackCount = item.StackCount;
        bool isNew = item.IsNew;
        package.Put(handle, flyweight, stackCount, isNew);
        }
        }
    }
}
