/*
 * Defines a ring-event sheet entry with its period, reset hour, required minutes, display texts
 * and an item code. Static is its singleton facade, and the Extend hooks it passes in have empty
 * bodies. The Item property turns ItemCode into the item's binary flyweight on first use and keeps
 * it.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NItem;

namespace Logic.NTable.NFlyweight.NDuty
{
    public class Ring
    {
        [Flyweight("RingEvent")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Index Index;
            public DateTime StartTime;
            public DateTime EndTime;
            public Integer PeriodDays;
            public Integer ResetHour;
            public Integer RequireMinutes;
            public Text MailMemo;
            public Text PostageImg;
            public Text GagueImg;
            public Text ItemCode;

            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Index("Index", this);
                this.StartTime = new DateTime("StartTime", this);
                this.EndTime = new DateTime("EndTime", this);
                this.PeriodDays = new Integer("PeriodDays", this);
                this.ResetHour = new Integer("ResetHour", this);
                this.RequireMinutes = new Integer("RequireMinutes", this);
                this.MailMemo = new Text("MailMemo", this);
                this.PostageImg = new Text("PostageImg", this);
                this.GagueImg = new Text("GagueImg", this);
                this.ItemCode = new Text("ItemCode", this);
            }

            /// <summary>
            /// Cache for Item; it stays null until a lookup returns an item.
            /// </summary>
            private Item.BinaryFlyweight item;
            /// <summary>
            /// Searches the item binary container by ItemCode only while the cache is null. A code
            /// that finds nothing is therefore searched again on every access. Once an item is
            /// found, it is returned without reading ItemCode again.
            /// </summary>
            public Item.BinaryFlyweight Item
            {
                get
                {
                    if (this.item == null)
                    {
                        this.item = NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCode.Value);
                    }
                    return this.item;
                }
            }

            public int LastDays { get; set; }
            public int TotalTaskCount { get; set; }
        }

        private class Extend : IExtend
        {
            #region IExtend Members

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {
            }

            /// <summary>
            /// Created by the static field initializer, so Instance never returns null.
            /// </summary>
            private static Ring.Static instance = new Static();

            public static Ring.Static Instance
            {
                get
                {
                    return instance;
                }
            }
        }
    }
}
