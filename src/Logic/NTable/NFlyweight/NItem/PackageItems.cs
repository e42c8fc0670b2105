/*
 * Defines the PackageItems flyweight. Each entry has a code, an index and a list of Item elements.
 * Each element carries an item code, stack count, upgrade level, optional period, price and bonus
 * flag. After load, the Extend hook copies the elements into Tree, keyed by their position as a
 * byte, so the nth element (counting from 0) is Tree[n]. Each element finds its item through the
 * Item facade's binary container the first time ItemCode is read, then keeps it.
 */
using System.Collections.Generic;


namespace Logic.NTable.NFlyweight.NItem
{
    public class PackageItems
    {
		[Swift.Infra.NFlyweight.Flyweight("PackageItems")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{

            public class Item : Swift.Infra.NFlyweight.AElement
            {
                internal Swift.Infra.NFlyweight.CodeRef<NFlyweight.NItem.Item.Flyweight> itemCode;
                NFlyweight.NItem.Item.BinaryFlyweight item;
                public NFlyweight.NItem.Item.BinaryFlyweight ItemCode
                {
                    // A search that finds an item is cached. A null result leaves item null, so
                    // the search repeats on the next read.
                    get
                    {
                        if (item == null)
                        {
                            item = NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(itemCode.Value);
                        }
                        return item;
                    }
                }

                public Swift.Infra.NFlyweight.Integer StackCount;
                public Swift.Infra.NFlyweight.Integer UpgradeLevel;
                public Swift.Infra.NFlyweight.CodeRef<NFlyweight.NItem.Period.Flyweight> PeriodCode;
                public Swift.Infra.NFlyweight.Integer Price;
                public Swift.Infra.NFlyweight.Bool Bonus;

                public Item() 
                {
                    itemCode = new Swift.Infra.NFlyweight.CodeRef<NFlyweight.NItem.Item.Flyweight>("ItemCode", this);
                    StackCount = new Swift.Infra.NFlyweight.Integer("StackCount", this);
                    UpgradeLevel = new Swift.Infra.NFlyweight.Integer("UpgradeLevel", this);
                    PeriodCode = new Swift.Infra.NFlyweight.CodeRef<NFlyweight.NItem.Period.Flyweight>("PeriodCode", this);
                    Price = new Swift.Infra.NFlyweight.Integer("Price", this);
                    Bonus = new Swift.Infra.NFlyweight.Bool("Bonus", this);

                    // UpgradeLevel and Bonus get defaults and PeriodCode is made nullable.
                    // StackCount and Price get neither.
                    UpgradeLevel.SetDefault(0);
                    PeriodCode.SetNullable();
                    Bonus.SetDefault(false);
                }
            }

            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Elements<Item> Items;

            /// <summary>
            /// Position-to-element map, built by Extend.OnAfterLoad. It is empty before that hook
            /// runs, and also for a package with no items.
            /// </summary>
            public Dictionary<byte, Item> Tree { get; private set; }

            public Flyweight()
			{
				Code = new Swift.Infra.NFlyweight.Code("Code", this);
				Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Items = new Swift.Infra.NFlyweight.Elements<Item>("Items", this);

                Tree = new Dictionary<byte, Item>();
			}
		}
		class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend() { }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
				Flyweight instance = (Flyweight)flyweight;

                // Keys follow the enumeration order of Items: the first element gets 0, the second
                // gets 1. A byte covers 0 to 255, so after the 256th element i wraps back to 0,
                // and a 257th element would make Add throw on the repeated key.
                byte i = 0;
                foreach (var element in instance.Items)
                {
                    instance.Tree.Add(i, element);
                    i++;
                }
			}
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}

		public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
		{
			static Static instance = new Static();
			public static Static Instance
			{
				get { return instance; }
			}
			public Static () : base(new Extend()) { }
		}
    }
}
