/*
 * Declares the GoldAppleGroup table, with a Code, a Rate and a Special flag that defaults to
 * false, behind a singleton facade whose hooks do nothing.
 */
namespace Logic.NTable.NFlyweight.NGoldApple
{
public class Group
{
	[Swift.Infra.NFlyweight.Flyweight("GoldAppleGroup")]
	public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
	{
		public Swift.Infra.NFlyweight.Code Code;
		public Swift.Infra.NFlyweight.Integer Rate;
		public Swift.Infra.NFlyweight.Bool Special;

		public Flyweight()
		{
			this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
			this.Rate = new Swift.Infra.NFlyweight.Integer("Rate", this);
			this.Special = new Swift.Infra.NFlyweight.Bool("Special", this);
			this.Special.SetDefault(false);
		}
	}

	class Extend : Swift.Infra.NFlyweight.IExtend
	{
		/// <summary>
		/// No derived fields or lookup trees are built after loading, so rows are used as loaded.
		/// </summary>
		public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {}
		public void OnAfterLink() {}
		public void OnAfterValidate() {}
	}

	public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
	{
		public Static() : base(new Extend()) {}

		private static Static instance = new Static();
		public static Static Instance { get { return instance; } }
	}
}
}
