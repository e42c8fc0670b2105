/*
 * Declares the Expedition table: code, index, open flag, minimum and maximum level, user cap, a
 * starting Place reference and a cash revive reference. Its Extend hooks are empty, and Static is
 * the singleton facade through which the rows are reached.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NShop;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NWorld
{
	public class Expedition
	{
		[Flyweight("Expedition")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;

			public Bool IsOpen;

			public Integer MinLevel;
			public Integer MaxLevel;

			public Integer MaxUser;

			public CodeRef<Place.Flyweight> StartPlaceCode;
			public CodeRef<CashRevive.Flyweight> CashReviveCode;

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				// Registered as "IsOpen", whereas Elite registers its open flag as "Open".
				IsOpen = new Bool("IsOpen", this);
				MinLevel = new Integer("MinLevel", this);
				MaxLevel = new Integer("MaxLevel", this);
				MaxUser = new Integer("MaxUser", this);
				StartPlaceCode = new CodeRef<Place.Flyweight>("StartPlaceCode", this);
				CashReviveCode = new CodeRef<CashRevive.Flyweight>("CashReviveCode", this);
			}
		}

		private class Extend : IExtend
		{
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

		public class Static : Facade<Expedition.Flyweight>
		{
			private static Static instance = new Static();

			public static Static Instance
			{
				get { return instance; }
			}

			public Static() : base(new Extend())
			{
			}
		}
	}
}
