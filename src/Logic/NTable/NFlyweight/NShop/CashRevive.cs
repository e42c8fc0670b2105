/*
 * Defines the CashRevive sheet table. Each row becomes a Flyweight whose fields are bound to named
 * columns in the constructor, with crystal and item revive prices listed as child elements. After
 * each row loads, Extend.OnAfterLoad parses Type into eType. It also folds both price lists into
 * the Tree and ItemTree lookups and sets their last-cost fallbacks. The two revive item references
 * are looked up in the item table's binary container on first read and then cached. Static holds
 * the single facade instance that ties this flyweight type to Extend.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NShop {
	/// <summary>
	/// Revive prices of a world or dungeon: by crystal or by revive item, each priced per revive
	/// count, with the last listed price holding for every later revive.
	/// </summary>
	public class CashRevive {
		[Flyweight("CashRevive")]
		public class Flyweight : AFlyweight {
			public enum EType { None, Cristal, Item }

			public Code Code;
			public Index Index;
			public Text Type;
			public EType eType;
			public Integer CountDown;
			public Text ItemIcon;
			public CodeRef<NItem.Item.Flyweight> ReviveItem;
			public CodeRef<NItem.Item.Flyweight> HyperReviveItem;
			public Elements<CashReviveInfo> CashReviveInfos;
			public Elements<ItemReviveInfo> ItemReviveInfos;

			/// <summary>
			/// Revive count to price, filled after loading; a count not listed costs LastCost
			/// (LastItemCost), the price of the highest count listed.
			/// </summary>
			public Dictionary<int, int> Tree = new Dictionary<int, int>();
			public Dictionary<int, int> ItemTree = new Dictionary<int, int>();
			public int LastCost;
			public int LastItemCost;

			public class CashReviveInfo : AElement {
				public Integer Count;
				public Integer CristalCost;
				public CashReviveInfo() {
					this.Count = new Integer("Count", this);
					this.CristalCost = new Integer("CristalCost", this);
				}
			}

			public class ItemReviveInfo : AElement {
				public Integer Count;
				public Integer ItemCost;
				public ItemReviveInfo() {
					this.Count = new Integer("Count", this);
					this.ItemCost = new Integer("ItemCost", this);
				}
			}

			public Flyweight() {
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Type = new Text("Type", this);
				this.CountDown = new Integer("CountDown", this);
				this.ItemIcon = new Text("ItemIcon", this);
				this.ReviveItem = new CodeRef<NItem.Item.Flyweight>("ReviveItem", this);
				this.HyperReviveItem = new CodeRef<NItem.Item.Flyweight>("HyperReviveItem", this);
				this.CashReviveInfos = new Elements<CashReviveInfo>("CashReviveInfo", this);
				this.ItemReviveInfos = new Elements<ItemReviveInfo>("ItemReviveInfo", this);
				this.Type.SetDefault("None");
				this.CountDown.SetDefault(0);
				this.ItemIcon.SetDefault(string.Empty);
				this.ReviveItem.SetNullable();
				this.HyperReviveItem.SetNullable();
			}

			NItem.Item.BinaryFlyweight reviveItem;
			NItem.Item.BinaryFlyweight hyperReviveItem;

			/// <summary>
			/// Null when the row names no revive item.
			/// </summary>
			public NItem.Item.BinaryFlyweight reviveItemCode {
				get {
					// Only a found item is cached, so if SearchCode returns null every later read
					// searches again. A null or empty code skips the search entirely.
					if (this.reviveItem == null && !string.IsNullOrEmpty(this.ReviveItem.Value))
						this.reviveItem = NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ReviveItem.Value);
					return this.reviveItem;
				}
			}

			public NItem.Item.BinaryFlyweight HyperReviveItemCode {
				get {
					if (this.hyperReviveItem == null && !string.IsNullOrEmpty(this.HyperReviveItem.Value))
						this.hyperReviveItem = NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.HyperReviveItem.Value);
					return this.hyperReviveItem;
				}
			}
		}

		class Extend : IExtend {
			/// <summary>
			/// An unknown Type is reported and left as None. A revive count listed twice is
			/// reported and the first price kept.
			/// </summary>
			public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row) {
				var flyweight = aFlyweight as Flyweight;
				// Enum.TryParse is case-sensitive and sets eType to its default, None, on failure.
				// The sheet must therefore spell the type exactly as EType does, for example
				// Cristal.
				if (!System.Enum.TryParse(flyweight.Type.Value, out flyweight.eType))
					Swift.Infra.NSheet.Static.Error.ValidateFail("CashRevive Wrong Type " + flyweight.Code.Value);
				// An empty CashReviveInfos list leaves Tree empty and LastCost at its default of
				// 0.
				foreach (Flyweight.CashReviveInfo info in flyweight.CashReviveInfos) {
					if (flyweight.Tree.ContainsKey(info.Count.Value)) {
						Swift.Infra.NSheet.Static.Error.ValidateFail("CashRevive Same Count " + flyweight.Code.Value);
						continue;
					}
					flyweight.Tree.Add(info.Count.Value, info.CristalCost.Value);
					// LastCost follows list order, not the highest count. For example, counts 1,
					// 3, 2 costing 10, 30, 20 leave LastCost at 20. A skipped duplicate never
					// changes it.
					flyweight.LastCost = info.CristalCost.Value;
				}
				foreach (Flyweight.ItemReviveInfo info in flyweight.ItemReviveInfos) {
					if (flyweight.ItemTree.ContainsKey(info.Count.Value)) {
						Swift.Infra.NSheet.Static.Error.ValidateFail("CashRevive Same Count " + flyweight.Code.Value);
						continue;
					}
					// The item list follows the same rules as the crystal list: duplicates are
					// reported and skipped, and LastItemCost is the cost of the last kept entry in
					// list order.
					flyweight.ItemTree.Add(info.Count.Value, info.ItemCost.Value);
					flyweight.LastItemCost = info.ItemCost.Value;
				}
			}

			public void OnAfterLink() { }

			public void OnAfterValidate() { }
		}

		public class Static : Facade<Flyweight> {
			/// <summary>
			/// Built when Static is first touched. Passing a new Extend to the Facade base links
			/// this table to its after-load hook.
			/// </summary>
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Static() : base(new Extend()) { }
		}
	}
}
