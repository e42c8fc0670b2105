/*
 * Describes a CashPurchase row with a price, a discount percentage and a cash amount, and computes
 * a discounted price for each row as it is loaded. The Static facade passes an Extend whose
 * OnAfterLoad fills discountPrice; the other hooks are empty.
 */
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using System;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NShop
{
    public class CashPurchase
    {
        [Flyweight("CashPurchase")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Integer Price;
            public Integer Discount; // 할인율
            public Integer Cash;
            /// <summary>
            /// Not a table column; written only by Extend.OnAfterLoad.
            /// </summary>
            public int discountPrice;

            public Flyweight()
            {
                Index = new Index("Index", this);
                Price = new Integer("Price", this);
                Discount = new Integer("Discount", this);
                Cash = new Integer("Cash", this);

                // Discount is a percentage bounded from 0 through 100.
                Discount.SetMin(0);
                Discount.SetMax(100);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight FlyweightRef = flyweight as Flyweight;

                float Price = FlyweightRef.Price.Value;
                float Discount = FlyweightRef.Discount.Value;
                // Float math, then truncation toward zero: Price 1000 with Discount 15 gives 1000
                // * 0.85 = 850; Price 999 with Discount 33 gives about 669.33, stored as 669.
                FlyweightRef.discountPrice = (int)(Price * ((100f - Discount) / 100f));
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            public Static()
                : base(new Extend())
            { }
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }
        }

    }

}
