/*
 * Registers the client hair-colour table, whose records carry only a code and an index, and pairs
 * its container with the Logic hair-colour container; Hair's binary loader resolves colour codes
 * against this container. The Extend hooks are empty and no serializer is set.
 */
namespace ClientLogic.Table.NFlyweight.NCustomize
{
	public class HairColor
	{
		[Swift.Infra.NFlyweight.Flyweight("Client.HairColor")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
		
			public Flyweight() : base()
			{
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
			}
			public Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight Logic
			{
				get
				{
					// Null when the paired object is missing or is not a Logic hair-colour
					// flyweight.
					return this.pair as Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight;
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
		
		public class Static : Swift.Infra.NFlyweight.Facade<HairColor.Flyweight>
		{
			/// <summary>
			/// Created lazily on first access to Instance and reused afterwards.
			/// </summary>
			private static HairColor.Static instance = null;
			public static HairColor.Static Instance
			{
				get
				{
					if (instance == null)
					{
						instance = new HairColor.Static();
					}
					return instance;
				}
			}
		
			public Static() : base(new Extend())
			{
				this.Container.Pair = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.Container;
			}
		}
	}
}
