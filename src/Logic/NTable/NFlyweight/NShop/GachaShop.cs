/*
 * Describes the GachaShop sheet: each row has a code, an index and a Free flag. It is served by a
 * facade built with no extend hooks.
 */
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NShop {
	/// <summary>
	/// Gacha shop entries; Free marks the entry drawn without paying.
	/// </summary>
	public class GachaShop {
		[Flyweight("GachaShop")]
		public class Flyweight : AFlyweight {
			public Code Code;
			public Index Index;
			public Bool Free;

			public class GachaElement : AElement {
			}

			public Flyweight() {
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Free = new Bool("Free", this);
				// When a row has no Free value, it falls back to false, the paid case.
				this.Free.SetDefault(false);
			}
		}

		public class Static : Facade<Flyweight> {
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Static() : base(null) { }
		}
	}
}
