/*
 * Defines the Gacha table row: a code, an index and two lists of elements, namely item set entries
 * carrying a Rate and bonus items pairing an item code reference with a Count. BonusItem resolves
 * its item on demand through the Item table's shared Static instance. Static is a single, eagerly
 * created Facade over these rows, wired to an Extend whose hooks do nothing.
 */
using System;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NRandomBox
{
  public class Gacha
  {
  		public class ItemSetInfo : AElement
        {
            public Integer Rate;

            public ItemSetInfo()
            {
                Rate = new Integer("Rate", this);
            }
        }


		public class BonusItem : AElement
        {
			CodeRef<NItem.Item.Flyweight> ItemCode;
			/// <summary>
			/// Cache for ItemRef; stays null until the first lookup that finds an item.
			/// </summary>
			NItem.Item.BinaryFlyweight item = null;
			public NItem.Item.BinaryFlyweight ItemRef
			{
				get
				{
					// A null result from SearchCode leaves the cache empty, so the search runs
					// again on the next read.
					if (item == null)
					{
						item = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
					}
					return item;
				}
			}  
            public Integer Count;

            public BonusItem()
            {
				ItemCode = new CodeRef<NItem.Item.Flyweight>("Item", this);
                Count = new Integer("Count", this);
            }
        }
  	[Flyweight("Gacha")]
    public class Flyweight : AFlyweight
    {
    		public Code Code;
            public Index Index;
            public Elements<ItemSetInfo> ItemSetInfo;
            public Elements<BonusItem> BonusItem;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                ItemSetInfo = new Elements<ItemSetInfo>("ItemSetInfo", this);
                BonusItem = new Elements<BonusItem>("BonusItem", this);
            }
    }
  class Extend : IExtend
    {
        public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
        {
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
        /// <summary>
        /// Built once during type initialization, so Instance never returns null.
        /// </summary>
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
