/*
 * Defines the SetEffect table, a plain lookup of rows by Code and Index held in the Static facade,
 * with no load, link or validate hooks.
 */
namespace Logic.NTable.NFlyweight.NItem
{

	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	using System;
	using System.Collections.Generic;

	public class SetEffect
	{
		[Flyweight("SetEffect")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
			}
		}

		class Extend : IExtend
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
			public Static()
				: base(new Extend())
			{
			}

			/// <summary>
			/// The single shared instance is created when the class is first used, and its
			/// constructor passes the empty Extend hooks to the facade.
			/// </summary>
			private static Static instance = new Static();

			public static Static Instance
			{
				get { return instance; }
			}
		}
	}
}
