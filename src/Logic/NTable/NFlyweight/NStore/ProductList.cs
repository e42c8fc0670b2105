/*
 * Defines the store product table: each row names an item, a stack count, a price, a buy type,
 * optional period and event limit, coin items and a sell window. The nested Flyweight declares the
 * columns and resolves item and period codes lazily into cached objects on first access. Extend
 * plugs into the Facade as its hook set; only its OnAfterLink does work, building GroupTree, a map
 * from each Group text to the rows that share it. Static is the singleton facade and holds two
 * things the rows read: the buy-type register and GroupTree.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NStore
{
    public class ProductList
    {



        /// <summary>
        /// One table row. Public column fields are bound by the column names passed to their
        /// constructors; the item and period references stay private and are reached through the
        /// lazy ItemCode and Period properties.
        /// </summary>
        [Flyweight("ProductList")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text Group;
            public StrategyRef BuyType;
            /// <summary>
            /// Raw item code from the ItemCode column; the matching item is resolved only when
            /// ItemCode is first read and is then stored in item.
            /// </summary>
            CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> itemCode;
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;
            public Integer StackCount;

            public Integer Price;
            /// <summary>
            /// Marked nullable below, so a row may leave its period blank; Period then looks up
            /// whatever periodCode.Value holds.
            /// </summary>
            CodeRef<Logic.NTable.NFlyweight.NItem.Period.Flyweight> periodCode;
            Logic.NTable.NFlyweight.NItem.Period.Flyweight period;
            public Elements<CoinItem> CoinItems;

            public EventCountLimitSub EventCountLimit;

            public DateTime SellStartTime;
            public DateTime SellEndTime;


            /// <summary>
            /// BuyType is bound to Static.Instance.BuyTypeRegister, so it sees the six buy-type
            /// names that the Static constructor registers.
            /// </summary>
            public Flyweight() : base()
            {
                this.Code = new Code("Code", this);
                this.Index = new Index("Index", this);
                this.Group = new Text("Group", this);
                this.BuyType = new StrategyRef("BuyType", this, Static.Instance.BuyTypeRegister);
                itemCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("ItemCode", this);
                StackCount = new Integer("StackCount", this);
                Price = new Integer("Price", this);
                periodCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Period.Flyweight>("PeriodCode", this);

                CoinItems = new Elements<CoinItem>("CoinItems", this);
                EventCountLimit = new EventCountLimitSub("EventCountLimit", this);

                SellStartTime = new DateTime("SellStartTime", this);
                SellEndTime = new DateTime("SellEndTime", this);

                // Price defaults to 0. The sell-window defaults are the widest DateTime bounds,
                // MinValue for the start and MaxValue for the end.
                Price.SetDefault(0);
                periodCode.SetNullable();
                EventCountLimit.SetNullable();
                SellStartTime.SetDefault(System.DateTime.MinValue);
                SellEndTime.SetDefault(System.DateTime.MaxValue);
            }

            /// <summary>
            /// Resolves itemCode through the Item table's BinaryContainer on first read and caches
            /// the result. A null result is not cached, so the search runs again on the next read.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemCode
            {
                get
                {
                    if (item == null)
                    {
                        item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(itemCode.Value);
                    }

                    return item;
                }
            }

            /// <summary>
            /// Same lazy lookup as ItemCode, but in the Period table's Container. With a blank
            /// nullable code, the search receives that blank value.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Period.Flyweight Period
            {
                get
                {
                    if (period == null)
                    {
                        period = Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container.SearchCode(periodCode.Value);
                    }

                    return period;
                }
            }


            /// <summary>
            /// One entry of the CoinItems list: a count plus an item code resolved lazily through
            /// the Code property, in the same way as the row's ItemCode.
            /// </summary>
            public class CoinItem : AElement
            {
                public Integer Count;

                CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> code;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;

                public CoinItem()
                {
                    Count = new Integer("Count", this);
                    code = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("Code", this);
                }

                public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Code
                {
                    get
                    {
                        if (item == null)
                        {
                            item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(code.Value);
                        }

                        return item;
                    }
                }
            }

            /// <summary>
            /// Grouped sub-columns for the EventCountLimit reference and its count; the parent row
            /// marks the whole group nullable.
            /// </summary>
            public class EventCountLimitSub : SubFlyweight
            {
                public CodeRef<Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.Flyweight> Code;
                public Integer Count;

                public EventCountLimitSub(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    Code = new CodeRef<Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.Flyweight>("Code", this);
                    Count = new Integer("Count", this);
                }
            }

        }


        class Extend : IExtend
        {
            public Extend() : base()
            {

            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            /// <summary>
            /// Walks every loaded row in container order and appends it to the list for its Group
            /// value, creating the list the first time a group appears. For example, rows with
            /// groups A, B, A produce A: [row1, row3] and B: [row2].
            /// </summary>
            public void OnAfterLink()
            {
                var iter = Static.Instance.Container.GetEnumerator();
                while (iter.MoveNext())
                {
                    var flyweight = (iter.Current as Flyweight);

                    List<Flyweight> group = null;
                    bool success = Static.Instance.GroupTree.TryGetValue(flyweight.Group.Value, out group);

                    //최초 데이터인경우.
                    if (!success)
                    {
                        group = new List<Flyweight>();
                        group.Add(flyweight);
                        Static.Instance.GroupTree.Add(flyweight.Group.Value, group);
                    }
                    else
                    {
                        group.Add(flyweight);
                    }
                }

            }

            public void OnAfterValidate()
            {

            }
        }

        /// <summary>
        /// Singleton facade for this table. It passes a new Extend to the base as its hook set.
        /// </summary>
        public class Static : Facade<Flyweight>
        {

            private Dictionary<string, List<Flyweight>> groupTree = new Dictionary<string, List<Flyweight>>();

            /// <summary>
            /// Register order follows the Regist calls. Field initializers run before the
            /// constructor body, so BuyTypeRegister already exists when these calls run.
            /// </summary>
            public Static() : base(new Extend())
            {
                BuyTypeRegister.Regist("Metho");
                BuyTypeRegister.Regist("Cash");
                BuyTypeRegister.Regist("GoldLeaf");
                BuyTypeRegister.Regist("EventCoin");
                BuyTypeRegister.Regist("Mureung");
                BuyTypeRegister.Regist("GoldApplePiece");
            }

            static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public Register BuyTypeRegister = new Register();

            public Dictionary<string, List<Flyweight>> GroupTree
            {
                get
                {
                    return groupTree;
                }
            }
        }
    }
}
