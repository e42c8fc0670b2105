/*
 * Declares the "ServantSet" table, whose rows carry a Code and a Language that defaults to an
 * empty string. Its Extend hooks are empty, so loading, linking and validation add nothing beyond
 * the base facade. Static exposes one shared facade plus a Register.
 */
namespace Logic.NTable.NFlyweight.NDummy
{
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	public class ServantSet
	{
		[Swift.Infra.NFlyweight.Flyweight("ServantSet")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Text Language;
			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Language = new Text("Language", this);
				this.Language.SetDefault(string.Empty);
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
		public class Static : Facade<ServantSet.Flyweight>
		{
			/// <summary>
			/// Created during static initialization, so Instance always returns this same object.
			/// </summary>
			private static ServantSet.Static instance = new Static();
			public static ServantSet.Static Instance
			{
				get
				{
					return ServantSet.Static.instance;
				}
			}
			public Register TypeRegister = new Register();
			public Static()
				: base(new ServantSet.Extend())
			{
			}
		}
	}
}
