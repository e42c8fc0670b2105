using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NRandomBox {
	/// <summary>
	/// Random boxes, keyed through Expiration: rows sharing a code take turns by date.
	/// </summary>
	public class RandomBox {
		[Flyweight("RandomBox")]
		public class Flyweight : AFlyweight {
			public enum EType { Pandora = 0, Epi = 1, Alicia = 2, RoyalStyle = 3 }

			public NSubFlyweight.Expiration.Flyweight Expiration;
			public Text Type;
			public EType eType;
			public Bool Special;
			public Elements<Gacha.BonusItem> BonusItem;

			public Flyweight() {
				this.Expiration = new NSubFlyweight.Expiration.Flyweight("Expiration", this);
				this.Type = new Text("Type", this);
				this.Special = new Bool("Special", this);
				this.BonusItem = new Elements<Gacha.BonusItem>("BonusItem", this);
				this.Special.SetDefault(false);
			}

			/// <summary>
			/// The client row paired with this one: the row at the same place in the client
			/// expiration chain of the same code, or null when that chain is shorter.
			/// </summary>
			public new AFlyweight pair {
				get {
					var client = ClientLogic.Table.NFlyweight.NRandomBox.RandomBox.Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value);
					for (var logic = Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value); logic != null && client != null; logic = logic.next, client = client.next) {
						if (logic == this.Expiration)
							return client.Parent;
					}
					return null;
				}
			}
		}

		class Extend : IExtend {
			/// <summary>
			/// Every row goes into the expiration chains as it loads; an unknown Type is reported.
			/// </summary>
			public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row) {
				var flyweight = aFlyweight as Flyweight;
				if (!System.Enum.TryParse(flyweight.Type.Value, out flyweight.eType))
					Swift.Infra.NSheet.Static.Error.ValidateFail("RandomBox Wrong Type " + flyweight.Expiration.Code.Value);
				Static.Instance.ExpirationContainer.Insert(flyweight.Expiration, true);
			}

			public void OnAfterLink() { }

			public void OnAfterValidate() { }
		}

		public class Static : Facade<Flyweight> {
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public NSubFlyweight.Expiration.Container ExpirationContainer { get; private set; }

			public Static() : base(new Extend()) {
				this.ExpirationContainer = new NSubFlyweight.Expiration.Container("RandomBox");
			}
		}
	}
}
