/*
 * Defines the Blessing row: a code, an index and an Option sub-flyweight that is not bound to the
 * row by its constructor but is loaded from the raw row in Extend.OnAfterLoad.
 */
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using System;

namespace Logic.NTable.NFlyweight.NStatic
{
	public class Blessing
	{
		[Flyweight("Blessing")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			public NSubFlyweight.Option Option;

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				// Unlike the other fields, Option gets no name or owner, so it is filled by the
				// explicit Load call below.
				Option = new NSubFlyweight.Option();
			}
		}

		class Extend : IExtend
		{
			public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
				Flyweight FlyweightRef = flyweight as Flyweight;

				FlyweightRef.Option.Load(string.Empty, row);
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
