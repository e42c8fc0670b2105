/*
 * Describes one row of the AutoPotion table as an Index column paired with a Rate column. Loaded
 * rows are served from one shared facade whose extension hooks are all empty, so nothing runs
 * after load, link or validation.
 */
namespace Logic.NTable.NFlyweight.NItem{

	public class AutoPotion {

        [Swift.Infra.NFlyweight.Flyweight("AutoPotion")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Integer Rate;

			public Flyweight() {
				Index = new Swift.Infra.NFlyweight.Index("Index", this);
				Rate = new Swift.Infra.NFlyweight.Integer("Rate", this);
			}
		}



		private class Extend : Swift.Infra.NFlyweight.IExtend {
			public Extend() {}

			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {}
			public void OnAfterLink() {}
			public void OnAfterValidate() {}
        }



        public class Static : Swift.Infra.NFlyweight.Facade<AutoPotion.Flyweight> {

			/// <summary>
			/// Built eagerly; Instance always returns this same object.
			/// </summary>
			private static AutoPotion.Static instance = new global::Logic.NTable.NFlyweight.NItem.AutoPotion.Static();
			public static AutoPotion.Static Instance {
				get { return instance; }
			}

			public Static() : base(new Extend()) {
			}
		}
	}
}
