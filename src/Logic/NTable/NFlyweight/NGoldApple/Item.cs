/*
 * Defines the row shape of a gold apple item table. A nested Flyweight declares typed fields, and
 * each field is built with its name string and this row as owner. A Static facade singleton is
 * constructed with an Extend whose load, link and validate hooks are all empty. Rows reference a
 * group, an item, an optional period and an optional bonus item by code.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NItem;

namespace Logic.NTable.NFlyweight.NGoldApple
{
	public class Item
	{
		[Flyweight("GoldAppleItem")]
		public class Flyweight : AFlyweight
		{
			public Index			Index;
			public CodeRef<Group.Flyweight>		GroupCode;
			public CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>		ItemCode;
			public CodeRef<Logic.NTable.NFlyweight.NItem.Period.Flyweight>		PeriodCode;
			public Integer			ItemCount;
			public Integer			Rate;
            /// <summary>
            /// DateTime here is the field type from the imported namespaces, not System.DateTime,
            /// because System is not imported in this file.
            /// </summary>
            public DateTime		StartTime;
            public DateTime		ExpireTime;
			public Bool				SpecialItemViewEnabled;
			public Bool				WorldMessageEnabled;
			public CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>		BonusItemCode;
			public Integer			BonusItemCount;

			public Flyweight() : base()
			{
				Index					= new Index				( "Index",				this);
				GroupCode				= new CodeRef<Group.Flyweight>				( "GroupCode",				this);
				ItemCode				= new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>				( "ItemCode",				this);
				PeriodCode				= new CodeRef<Logic.NTable.NFlyweight.NItem.Period.Flyweight>				( "PeriodCode",				this);
				ItemCount				= new Integer			( "ItemCount",				this);
				Rate					= new Integer			( "Rate",					this);
                StartTime				= new DateTime		    ( "StartTime",				this);
                ExpireTime				= new DateTime		    ( "ExpireTime",				this);
				SpecialItemViewEnabled	= new Bool				( "SpecialItemViewEnabled", this);
				WorldMessageEnabled		= new Bool				( "WorldMessageEnabled",	this);
				BonusItemCode			= new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>				( "BonusItemCode",			this);
				BonusItemCount			= new Integer			( "BonusItemCount",			this);
                
                // Only the period and bonus item references are made nullable; the group and item
                // references are left required.
                PeriodCode.SetNullable();
				
				SpecialItemViewEnabled.SetDefault(false);
				WorldMessageEnabled.SetDefault(false);

				// The minimum and maximum System.DateTime defaults leave the time window open on
				// whichever side a row leaves blank.
				StartTime.SetDefault(System.DateTime.MinValue);
				ExpireTime.SetDefault(System.DateTime.MaxValue);
				BonusItemCode.SetNullable();
				BonusItemCount.SetDefault(0);				
			}
		}		
		
		private class Extend : IExtend
		{
			public Extend()
			{
			}
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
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
			public Static() : base(new Extend())
			{
			}
			
			/// <summary>
			/// Created once at type initialization and shared through Instance.
			/// </summary>
			private static Static instance = new Static();
			public static Static Instance { get{ return instance; } }
		}
	}
}
