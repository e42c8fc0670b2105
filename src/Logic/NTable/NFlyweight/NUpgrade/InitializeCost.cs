/*
 * Holds the upgrade initialize cost: an item reference, an item count and a money amount. After
 * validation, Extend stores one row from the container in Static.Instance.Cost and reports a
 * validation failure when the container is empty. The item is resolved lazily from the Item binary
 * container by code.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NItem;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NUpgrade
{
    public class InitializeCost
    {
        [Flyweight("UpgradeInitializeCost")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Kept private; callers reach the item through the Item property.
            /// </summary>
            private CodeRef<Item.Flyweight> ItemCode;
            private Item.BinaryFlyweight item;
            
            public Integer ItemCount;
            public Integer Money;

            public Flyweight()
            {
                ItemCode = new CodeRef<Item.Flyweight>("Item", this);
                ItemCount = new Integer("ItemCount", this);
                Money = new Integer("Money", this);
            }

            /// <summary>
            /// Looks the item up by code on first access and caches it; a null result is looked up
            /// again on the next access.
            /// </summary>
            public Item.BinaryFlyweight Item
            {
                get
                {
                    if (item == null)
                    {
                        item = NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
                    }
                    return item;
                }
            }
        }

        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
                // Each row overwrites Cost, so with several rows the last one enumerated wins; for
                // example, rows A, B and C leave Cost set to C.
                foreach (var pair in Static.Instance.Container)
                {
                    Static.Instance.Cost = pair as Flyweight;
                }

                if (Static.Instance.Cost == null)
                {
                    Swift.Infra.NSheet.Static.Error.ValidateFail("Empty UpgradeInitializeCost");
                }
            }
        }

        public class Static : Facade<Flyweight>
        {
            private static Static instance = new Static();

            public static Static Instance
            {
                get { return instance; }
            }

            public Flyweight Cost { get; set; }

            public Static() : base(new Extend())
            {
            }
        }
    }
}
