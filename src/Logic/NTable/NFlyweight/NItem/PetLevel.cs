/*
 * Defines the PetLevel table, where each row carries an Index, an Exp value and one option, and
 * Next links a level to the row whose Index is one higher.
 */
namespace Logic.NTable.NFlyweight.NItem
{

	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	using System;
	using System.Collections.Generic;
	using Logic.NTable.NSubFlyweight;

	public class PetLevel
	{
		[Flyweight("PetLevel")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public Integer Exp;
			public NSubFlyweight.Option Option;

			public Flyweight next = null;

			public Flyweight()
			{
				Index = new Index("Index", this);
				Exp = new Integer("Exp", this);
				Option = new NSubFlyweight.Option();
			}

			public Flyweight Next
			{
				get
				{
					// Level n searches for n + 1 once and caches the result. A miss leaves next
					// null, and the search is retried on later reads.
					if (null == next)
					{
						next = Static.Instance.Container.SearchIndex(Index.Value + 1);
					}

					return next;
				}
			}
		}

		class Extend : IExtend
		{
			public Extend()
			{
			}

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				var _flyweight = flyweight as Flyweight;

				// The single option reads its columns with no prefix.
				_flyweight.Option.Load(String.Empty, row);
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
			{
			}

			private static Static instance = new Static();

			public static Static Instance
			{
				get { return instance; }
			}
		}
	}
}
