/*
 * Editable definition of a reward: four integer amounts, each defaulting to 0, and a list of item
 * entries. Each item entry holds a reference to an item code and a count. Its Item property finds
 * the matching runtime item in the item table's static container the first time it is read, and
 * keeps the result once one is found.
 */
using UnityEngine;
using Swift.Infra.Basis;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NItem;
using Swift.Infra.IO;
namespace Logic.NTable.NSubFlyweight
{
    public class Reward
    {
        #region Flyweight
        public class Flyweight : SubFlyweight
        {
            public Swift.Infra.NFlyweight.Integer Experience;
            public Swift.Infra.NFlyweight.Integer Cash;
            public Swift.Infra.NFlyweight.Integer Money;
            public Swift.Infra.NFlyweight.Integer GoldLeaf;

            /// <summary>
            /// Holds one ItemInfo per listed item and is registered under the name "ItemInfo" with
            /// this reward as its owner.
            /// </summary>
            public Elements<ItemInfo> ItemElements;

            #region Constructor
            public Flyweight(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Experience = new Integer("Experience", this);
                Cash = new Integer("Cash", this);
                Money = new Integer("Money", this);
                GoldLeaf = new Integer("GoldLeaf", this);
                ItemElements = new Elements<ItemInfo>("ItemInfo", this);

                #region Default
                Experience.SetDefault(0);
                Cash.SetDefault(0);
                Money.SetDefault(0);
                GoldLeaf.SetDefault(0);
                #endregion
            }

            public class ItemInfo : AElement
            {
                /// <summary>
                /// Holds the item's code. It is private, so outside code reaches the item only
                /// through the Item property.
                /// </summary>
                CodeRef<NFlyweight.NItem.Item.Flyweight> ItemCode;
                NFlyweight.NItem.Item.BinaryFlyweight item;
                public NFlyweight.NItem.Item.BinaryFlyweight Item
                {
                    get
                    {
                        if (item == null)
                        {
                            // A null result is not cached, so an unknown code repeats the lookup
                            // each time Item is read.
                            item = NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
                        }
                        return item;
                    }
                }
                public Swift.Infra.NFlyweight.Integer Count;

                public ItemInfo()
                {
                    ItemCode = new CodeRef<NFlyweight.NItem.Item.Flyweight>("Item", this);
                    Count = new Integer("Count", this);
                }
            }
            #endregion
        }
        #endregion
    }
}
