/*
 * Maps a Code to an integer SortOrder for the CristalShopSortOrder table, exposed through a single
 * Static facade whose Extend hooks do nothing.
 */
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NShop
{
	public class CristalShopSortOrder
	{
		[Flyweight("CristalShopSortOrder")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Integer SortOrder;
			
			public Flyweight()
			{
				Code = new Code("Code", this);
				SortOrder = new Integer("SortOrder", this);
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
			/// Shared instance created once when the Static type is initialized.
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
