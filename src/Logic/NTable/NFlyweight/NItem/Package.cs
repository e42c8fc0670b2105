/*
 * Defines the Package flyweight: a code, an index, and a Place that refers by code to a
 * PackagePlace entry. Its Extend hooks are all empty, so nothing is derived after load.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class Package
    {
		[Swift.Infra.NFlyweight.Flyweight("Package")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
			/// <summary>
			/// Points at a PackagePlace entry, which is where the Limit flag for this package's
			/// place is kept.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<PackagePlace.Flyweight> Place;

			public Flyweight()
			{
				Code = new Swift.Infra.NFlyweight.Code("Code", this);
				Index = new Swift.Infra.NFlyweight.Index("Index", this);
				Place = new Swift.Infra.NFlyweight.CodeRef<PackagePlace.Flyweight>("Place", this);
			}
		}
		class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend() { }
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
			}
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}

		public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
		{
			static Static instance = new Static();
			public static Static Instance
			{
				get { return instance; }
			}
			public Static() : base(new Extend()) { }
		}
    }
}
