/*
 * Defines the PetEquipLevel table, with one row per level. Each row holds an upgrade money cost
 * and four stat options loaded from prefixed columns. Rows are reached through the Static facade:
 * Next walks to the row whose Index is one higher, and GetOption picks an option by stat type.
 */
namespace Logic.NTable.NFlyweight.NItem
{

	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	using System;
	using System.Collections.Generic;
	using Logic.NTable.NSubFlyweight;

	public class PetEquipLevel
	{
		public class UpgradeCost : SubFlyweight
		{
			public Integer Money;

			public UpgradeCost(string name, AFlyweight flyweight)
				: base(name, flyweight)
			{
				Money = new Integer("Money", this);

				Money.SetDefault(0);
			}
		}

		[Flyweight("PetEquipLevel")]
		public class Flyweight : AFlyweight
		{
			public Index Index;
			public UpgradeCost UpgradeCost;
			public NSubFlyweight.Option AttackOption;
			public NSubFlyweight.Option DefenseOption;
			public NSubFlyweight.Option HealthOption;
			public NSubFlyweight.Option ManaOption;

			public Flyweight next = null;

			public Flyweight()
			{
				Index = new Index("Index", this);
				UpgradeCost = new UpgradeCost("UpgradeCost", this);
				AttackOption = new NSubFlyweight.Option();
				DefenseOption = new NSubFlyweight.Option();
				HealthOption = new NSubFlyweight.Option();
				ManaOption = new NSubFlyweight.Option();
			}

			public Flyweight Next
			{
				get
				{
					// The following level is found once by searching for Index + 1 (level 4 looks
					// up 5) and is then cached. If the search finds nothing, next stays null and
					// the search is repeated on the next read.
					if (null == next)
					{
						next = Static.Instance.Container.SearchIndex(Index.Value+1);
					}

					return next;
				}
			}

			public NSubFlyweight.Option GetOption(NSubFlyweight.Option.Type.EInteger type)
			{
				if (type == NSubFlyweight.Option.Type.EInteger.StatAttack)
				{
					return AttackOption;
				}
				else if (type == NSubFlyweight.Option.Type.EInteger.StatDefense)
				{
					return DefenseOption;
				}
				else if (type == NSubFlyweight.Option.Type.EInteger.StatHealth)
				{
					return HealthOption;
				}
				else if (type == NSubFlyweight.Option.Type.EInteger.StatMana)
				{
					return ManaOption;
				}

				// Stat types other than attack, defense, health and mana yield null, so callers
				// must check the result.
				return null;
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

				// Each option reads its columns under its own prefix, for example the columns
				// starting with Attack. for AttackOption, so the four options share one row
				// without clashing.
				_flyweight.AttackOption.Load("Attack.", row);
				_flyweight.DefenseOption.Load("Defense.", row);
				_flyweight.HealthOption.Load("Health.", row);
				_flyweight.ManaOption.Load("Mana.", row);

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
