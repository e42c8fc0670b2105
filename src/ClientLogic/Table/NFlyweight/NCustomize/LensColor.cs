/*
 * Registers the client lens-colour table, whose records carry only a code and an index, and pairs
 * its container with the Logic lens-colour container when the facade is first created. The Extend
 * hooks are empty and no serializer is set.
 */
namespace ClientLogic.Table.NFlyweight.NCustomize
{
	public class LensColor
	{
		[Swift.Infra.NFlyweight.Flyweight("Client.LensColor")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
		
			public Flyweight() : base()
			{
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
			}
			public Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight Logic
			{
				get
				{
					// Null when the paired object is missing or is not a Logic lens-colour
					// flyweight.
					return this.pair as Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight;
				}
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend() : base()
			{
			}
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<System.String, System.String> row)
			{
			}
			public void OnAfterValidate()
			{
			}
			public void OnAfterLink()
			{
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<LensColor.Flyweight>
		{
			/// <summary>
			/// Created lazily on first access to Instance and reused afterwards.
			/// </summary>
			private static LensColor.Static instance = null;
			public static LensColor.Static Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new LensColor.Static();
					}
					return instance;
				}
			}
		
			public Static() : base(new Extend())
			{
				this.Container.Pair = Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance.Container;
			}
		}
	}
}
