/*
 * Declares two sheet tables. RewardItem rows hold a list of item entries, each with a stack count
 * and a rate; RewardItemSet rows hold a list of references to RewardItem rows. Both have singleton
 * facades whose extension hooks are empty, so loading and linking rely on the framework's default
 * handling of the declared columns.
 */
#pragma warning disable 0414 
using System.Collections.Generic;

using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NDrop
{
    public class RewardItem
    {
        [Flyweight("RewardItem")]
        public class Flyweight : AFlyweight
        {
            public Code Code;

            public Elements<ItemInfo> ItemSet;
            /// <summary>
            /// One sub-row of the ItemSet column; its fields are registered against this element
            /// rather than the parent row.
            /// </summary>
            public class ItemInfo : AElement
            {
                /// <summary>
                /// Stored as plain Text rather than a CodeRef, so it becomes an item only through
                /// the Item property below.
                /// </summary>
                public Text ItemCode;
                /// <summary>
                /// Looks up the Item binary container by ItemCode on first read and keeps the
                /// result; a null result is searched again on the next access.
                /// </summary>
                public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Item { get { if (item == null) { item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value); } return item; } }
                private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;
                public Integer StackCount;
                public Integer Rate;

                public ItemInfo()
                {
                    ItemCode = new Text("ItemCode", this);
                    StackCount = new Integer("StackCount", this);
                    Rate = new Integer("Rate", this);
                }
            }

            public Flyweight()
            {
                Code = new Code("Code", this);
                ItemSet = new Elements<ItemInfo>("ItemSet", this);

            }
        }

        /// <summary>
        /// 확장 데이터
        /// </summary>
        private class Extend : IExtend
        {

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }
            public void OnAfterValidate()
            {
            }
            public void OnAfterLink()
            {
            }
        }

        /// <summary>
        /// Static 클래스
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Built during type initialization, so both tables are registered through their Static
            /// constructors the first time Instance is touched.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static() : base(new Extend())
            {
            }
        }
    }

    public class RewardItemSet
    {
        [Flyweight("RewardItemSet")]
        public class Flyweight : AFlyweight
        {
            public Code Code;

            public Elements<RewardItemInfo> RewardItemSet;
            public class RewardItemInfo : AElement
            {
                /// <summary>
                /// Despite the column name "RewardItemSetCode", this reference targets RewardItem
                /// rows, not RewardItemSet rows.
                /// </summary>
                public CodeRef<RewardItem.Flyweight> RewardItemSetCode;

                public RewardItemInfo()
                {
                    RewardItemSetCode = new CodeRef<RewardItem.Flyweight>("RewardItemSetCode", this);
                }
            }
            public Flyweight()
            {
                Code = new Code("Code", this);
                RewardItemSet = new Elements<RewardItemInfo>("RewardItemSet", this);
            }
        }

        /// <summary>
        /// 확장 데이터
        /// </summary>
        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterValidate()
            {
            }
            public void OnAfterLink()
            {
            }
        }

        /// <summary>
        /// Static 클래스
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Singleton for the set table; like RewardItem, it adds no extension logic or
            /// serializer.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static() : base(new Extend())
            {
            }
        }
    }
}
