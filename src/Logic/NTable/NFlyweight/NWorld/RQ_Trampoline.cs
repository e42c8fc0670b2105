/*
 * Declares the Trampoline table. Each row has a code, an index, and references by code to a Place
 * row and a TrampolineType row. Its Extend hooks are empty, so rows are used exactly as the
 * framework loads and links them. Callers reach the container through the single facade
 * Static.Instance.
 */
namespace Logic.NTable.NFlyweight.NWorld {
		public class Trampoline {
		[Swift.Infra.NFlyweight.Flyweight("Trampoline")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.CodeRef<Place.Flyweight> Place;
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NStatic.TrampolineType.Flyweight> Type;
			
			public Flyweight() {
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.Place = new Swift.Infra.NFlyweight.CodeRef<Place.Flyweight>("Place", this);
				this.Type = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NStatic.TrampolineType.Flyweight>("Type", this);
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend {
			public Extend() {
			}
			
			/// <summary>
			/// No per-row work is done after loading, so nothing here groups or converts Trampoline
			/// rows.
			/// </summary>
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
			}
			
			public void OnAfterLink() {
			}
			
			public void OnAfterValidate() {
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Logic.NTable.NFlyweight.NWorld.Trampoline.Flyweight> {
			/// <summary>
			/// Built by the static initializer, so the facade and its Extend exist before any
			/// caller reads Instance.
			/// </summary>
			private static Logic.NTable.NFlyweight.NWorld.Trampoline.Static instance = new Logic.NTable.NFlyweight.NWorld.Trampoline.Static();
			
			public Static() : 
					base(new Logic.NTable.NFlyweight.NWorld.Trampoline.Extend()) {
			}
			
			public static Logic.NTable.NFlyweight.NWorld.Trampoline.Static Instance {
				get {
					return instance;
				}
			}
		}
	}
}
