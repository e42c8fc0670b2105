/*
 * Defines a table that maps a level index to language text, with no extra load, link or validation
 * steps. Its singleton facade is created eagerly.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Type = System.Type;

/// <summary>
/// ToadHammer的文字描述
/// </summary>
namespace ClientLogic.Table.NFlyweight.NUpgrade
{
	public class ToadHammerDesc
	{
		[Flyweight("Client.ToadHammerDesc")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// 等级
			/// </summary>
			public Swift.Infra.NFlyweight.Index Index;
			/// <summary>
			/// 语言
			/// </summary>
			public Swift.Infra.NFlyweight.Text Language;

			public Flyweight()
			{
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				// Language has no default set, unlike the text columns in the other tables.
				this.Language = new Swift.Infra.NFlyweight.Text("Language", this);
			}
		}

		class Extend : Swift.Infra.NFlyweight.IExtend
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

		public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
			}

			/// <summary>
			/// The static initializer creates the facade once, when the type is first used, so
			/// Instance needs no null check.
			/// </summary>
			static Static instance = new Static();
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
