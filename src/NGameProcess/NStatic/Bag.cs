using System.Collections.Generic;
using System.Linq;
using NGameProcess.NStatic.NBag;
using Item = NGameObject.NObject.NStatic.NBag.Package.Item;

namespace NGameProcess.NStatic
{
    /// <summary>
    /// Orders the global bag's packages with the comparers of NBag, and keeps each place's total
    /// package and the items' new marks.
    /// </summary>
    public static class Bag
    {
        /// <summary>
        /// Event coins first, by their coin sort order; the other items after them.
        /// </summary>
        private class CompareCoin : ICompare
        {
            private int GetOrder(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
            {
                return flyweight.Coin.Null ? int.MaxValue : flyweight.Coin.SortOrder;
            }

            public int Compare(Item item1, Item item2)
            {
                return GetOrder(item1.Flyweight).CompareTo(GetOrder(item2.Flyweight));
            }
        }

        /// <summary>
        /// Table sort order, then item index, then the smaller stack first.
        /// </summary>
        public static void Sort(uint packageIndex)
        {
            NBag.Sort.SortPackage(new List<ICompare>() { new CompareOrder(), new CompareIndex(), new CompareCount() }, packageIndex);
        }

        /// <summary>
        /// As Sort, with the event coins in front (while an event coin shop is open).
        /// </summary>
        public static void SortCoin(uint packageIndex)
        {
            NBag.Sort.SortPackage(new List<ICompare>() { new CompareCoin(), new CompareOrder(), new CompareIndex(), new CompareCount() }, packageIndex);
        }

        /// <summary>
        /// Rebuilds the total package of the package's place from all of its packages: the items
        /// of the given package first, in their order, then the other packages' by package index.
        /// </summary>
        public static void UpdateTotalPackage(uint packageIndex)
        {
            Logic.NTable.NFlyweight.NItem.Package.Flyweight flyPackage = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex((ushort)packageIndex);
            NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(flyPackage.Place.Flyweight);

            List<Item> items = new List<Item>();
            foreach (KeyValuePair<string, NGameObject.NObject.NStatic.NBag.Package> package in place)
            {
                // Slot order within a package is its sorted order.
                List<uint> slots = new List<uint>(package.Value.DicItem.Keys);
                slots.Sort();
                foreach (uint slot in slots)
                {
                    items.Add(package.Value.DicItem[slot]);
                }
            }
            // OrderBy is stable, so each package keeps its own order.
            IEnumerable<Item> sorted = items.OrderBy(item => item, Comparer<Item>.Create(new ComparePackage((ushort)packageIndex).Compare));

            place.TotalPackage.DicItem.Clear();
            foreach (Item item in sorted)
            {
                place.TotalPackage.PutTail(item);
            }
        }

        /// <summary>
        /// Clears the new mark of every bag item of this item index.
        /// </summary>
        public static void DisableNewFlag(int itemIndex)
        {
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, NGameObject.NObject.NStatic.NBag.Place> place in NGameObject.NObject.Static.Instance.Global.Bag)
            {
                foreach (KeyValuePair<string, NGameObject.NObject.NStatic.NBag.Package> package in place.Value)
                {
                    foreach (Item item in package.Value.DicItem.Values)
                    {
                        if (item.Flyweight.Index == itemIndex)
                        {
                            item.IsNew = false;
                        }
                    }
                }
                foreach (Item item in place.Value.TotalPackage.DicItem.Values)
                {
                    if (item.Flyweight.Index == itemIndex)
                    {
                        item.IsNew = false;
                    }
                }
            }
        }
    }
}
