/*
 * Declares the guild level table, giving each level its experience figure and member cap, and
 * links each level to the next by looking up the following index on demand.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NGuild
{
	public class Level
	{
		[Flyweight("GuildLevel")]
		public class Flyweight : AFlyweight
		{
			public Index			Index;
			public Integer			Exp;
			public Integer			MaxGuilderCount;

			private Level.Flyweight next;
			
			public Flyweight() : base()
			{
				Index					= new Index			( "Index",				this);
				Exp					= new Integer			( "Exp",				this);
				MaxGuilderCount			= new Integer			( "MaxGuilderCount",	this);

				next = null;
			}
			
			/// <summary>
			/// Returns the row whose Index is one higher, caching it in next; for example, level 3
			/// searches for index 4. A null result is not cached, so the search is repeated on each
			/// later call.
			/// </summary>
			public Level.Flyweight Next
			{
				get
				{
					if(next == null)
					{
						next = Static.Instance.Container.SearchIndex(Index.Value + 1);
					}
					
					return next;
				}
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
			
			private static Static instance = new Static();
			public static Static Instance { get{ return instance; } }
		}
	}
}
