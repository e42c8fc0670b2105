using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NShop {
	/// <summary>
	/// NPC shops: each row lists the items one shop sells. Rows are keyed through Expiration, so
	/// rows sharing a code take turns by date.
	/// </summary>
	public class ShopList {
		[Flyweight("ShopList")]
		public class Flyweight : AFlyweight {
			public NSubFlyweight.Expiration.Flyweight Expiration;
			public Elements<Item> Items;

			/// <summary>
			/// One item on sale; BuyType names what it is paid with (see ProductList).
			/// </summary>
			public class Item : AElement {
				public StrategyRef BuyType;
				CodeRef<NItem.Item.Flyweight> itemCode;
				NItem.Item.BinaryFlyweight item;
				public Integer StackCount;
				public Integer Price;
				CodeRef<NItem.Period.Flyweight> periodCode;
				NItem.Period.Flyweight period;
				public Elements<CoinItem> CoinItems;
				public NStore.ProductList.Flyweight.EventCountLimitSub EventCountLimit;
				public Swift.Infra.NFlyweight.DateTime SellStartTime;
				public Swift.Infra.NFlyweight.DateTime SellEndTime;

				public Item() {
					this.BuyType = new StrategyRef("BuyType", this, NStore.ProductList.Static.Instance.BuyTypeRegister);
					this.itemCode = new CodeRef<NItem.Item.Flyweight>("ItemCode", this);
					this.StackCount = new Integer("StackCount", this);
					this.Price = new Integer("Price", this);
					this.periodCode = new CodeRef<NItem.Period.Flyweight>("PeriodCode", this);
					this.CoinItems = new Elements<CoinItem>("CoinItems", this);
					this.EventCountLimit = new NStore.ProductList.Flyweight.EventCountLimitSub("EventCountLimit", this);
					this.SellStartTime = new Swift.Infra.NFlyweight.DateTime("SellStartTime", this);
					this.SellEndTime = new Swift.Infra.NFlyweight.DateTime("SellEndTime", this);
					this.StackCount.SetDefault(1);
					this.Price.SetDefault(0);
					this.periodCode.SetNullable();
					this.EventCountLimit.SetNullable();
					this.SellStartTime.SetDefault(System.DateTime.MinValue);
					this.SellEndTime.SetDefault(System.DateTime.MaxValue);
				}

				public NItem.Item.BinaryFlyweight ItemCode {
					get {
						if (this.item == null)
							this.item = NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.itemCode.Value);
						return this.item;
					}
				}

				/// <summary>
				/// Null when the item is sold without a period.
				/// </summary>
				public NItem.Period.Flyweight Period {
					get {
						if (this.period == null)
							this.period = NItem.Period.Static.Instance.Container.SearchCode(this.periodCode.Value);
						return this.period;
					}
				}
			}

			/// <summary>
			/// A coin an item costs: the coin item and how many of it.
			/// </summary>
			public class CoinItem : AElement {
				public Integer Count;
				CodeRef<NItem.Item.Flyweight> code;
				NItem.Item.BinaryFlyweight item;

				public CoinItem() {
					this.Count = new Integer("Count", this);
					this.code = new CodeRef<NItem.Item.Flyweight>("Code", this);
				}

				public NItem.Item.BinaryFlyweight Code {
					get {
						if (this.item == null)
							this.item = NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.code.Value);
						return this.item;
					}
				}
			}

			public Flyweight() {
				this.Expiration = new NSubFlyweight.Expiration.Flyweight("Expiration", this);
				this.Items = new Elements<Item>("Items", this);
			}

			/// <summary>
			/// The client row paired with this one: the row at the same place in the client
			/// expiration chain of the same code, or null when that chain is shorter.
			/// </summary>
			public new AFlyweight pair {
				get {
					var client = ClientLogic.Table.NFlyweight.NShop.ShopList.Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value);
					for (var logic = Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value); logic != null && client != null; logic = logic.next, client = client.next) {
						if (logic == this.Expiration)
							return client.Parent;
					}
					return null;
				}
			}
		}

		class Extend : IExtend {
			public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row) {
				Static.Instance.ExpirationContainer.Insert((aFlyweight as Flyweight).Expiration, true);
			}

			public void OnAfterLink() { }

			public void OnAfterValidate() { }
		}

		public class Static : Facade<Flyweight> {
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			/// <summary>
			/// The sheet error reporter, for the checks the client shop table makes on these rows.
			/// </summary>
			public static Swift.Infra.NSheet.Error Error { get { return Swift.Infra.NSheet.Static.Error; } }

			public NSubFlyweight.Expiration.Container ExpirationContainer { get; private set; }

			public Static() : base(new Extend()) {
				this.ExpirationContainer = new NSubFlyweight.Expiration.Container("ShopList");
			}
		}
	}
}
