/*
 * Loads the UpgradeCost sheet, where rows share a Code and differ by Level. OnAfterLoad keeps the
 * first row of each Code in the container and files every row, that first one included, into the
 * first row's Tree by Level. It also links rows with neighbouring levels through prev and next.
 * The item properties look up their items lazily in the Item table's BinaryContainer.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Swift.Infra.IO;

namespace Logic.NTable.NFlyweight.NUpgrade {
	public class Cost {
		[Flyweight("UpgradeCost")]
		public class Flyweight : AFlyweight {
			//typecast
			public Text Code;
			public Integer Level;
			public Integer ItemCount;
			public Integer Money;
			
			//ref
			private CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCode;
			private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;
			private CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCodeLuckyday;
			private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemLuckyday;
			private CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCodeSafety;
			private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemSafety;
			private CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCodeProtect;
			private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemProtect;

			// 링크드 리스트를 이용하기 위해 트리와 앞뒤 값을 둔다.
			public Dictionary<int, Cost.Flyweight> Tree;
			/// <summary>
			/// These point to the rows at Level+1 and Level-1 under the same Code. Either is null
			/// if that level is absent, so levels 1 and 3 with no 2 stay unlinked.
			/// </summary>
			public Cost.Flyweight next;
			public Cost.Flyweight prev;

			public Flyweight() {
				this.Code = new Text("Code", this);
				this.Level = new Integer("Level", this);

				this.ItemCount = new Integer("ItemCount", this);
				// Column names differ from field names: ItemCode reads the Item column, and the
				// other three references read LuckydayItem, SafetyItem and ProtectItem.
				this.ItemCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("Item", this);
				this.Money = new Integer("Money", this);

				this.ItemCodeLuckyday = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("LuckydayItem", this);
				this.ItemCodeSafety = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("SafetyItem", this);
				this.ItemCodeProtect = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("ProtectItem", this);

				this.Tree = new Dictionary<int, Flyweight>();
				this.ItemCode.SetNullable();
			}
			
			/// <summary>
			/// On first use, each item property searches the Item BinaryContainer by the stored
			/// code and caches a non-null result. While the search returns null, it repeats on
			/// every access.
			/// </summary>
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Item { 
				get {
					if (this.item == null) {
						this.item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCode.Value);
					}
					return this.item;
				}
			}
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight LuckydayItem { 
				get {
					if (this.itemLuckyday == null) {
						this.itemLuckyday = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCodeLuckyday.Value);
					}
					return this.itemLuckyday;
				}
			}
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight SafetyItem { 
				get {
					if (this.itemSafety == null) {
						this.itemSafety = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCodeSafety.Value);
					}
					return this.itemSafety;
				}
			}
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ProtectItem { 
				get {
					if (this.itemProtect == null) {
						this.itemProtect = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCodeProtect.Value);
					}
					return this.itemProtect;
				}
			}
		}

		private class Extend : IExtend {
			public Extend() { }

			/// <summary>
			/// Linking works in any load order. If levels 1, 3 and 2 arrive in that order, 1 and 3
			/// start unlinked. Level 2 then finds both in Tree, takes them as prev and next, and
			/// points 1.next and 3.prev back at itself.
			/// </summary>
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
				Cost.Flyweight current = flyweight as Cost.Flyweight;
				Cost.Flyweight parent = Cost.Static.Instance.Container.Search(current.Code.Value) as Cost.Flyweight;

				if (parent == null) {
					Cost.Static.Instance.Container.Insert(current.Code.Value, flyweight);
					parent = current;
				}
				
				// A repeated Level under one Code makes Dictionary.Add throw.
				parent.Tree.Add(current.Level.Value, current);

				// TryGetValue writes null into prev or next when that neighbour is missing.
				parent.Tree.TryGetValue(current.Level.Value - 1, out current.prev);
				parent.Tree.TryGetValue(current.Level.Value + 1, out current.next);

				if (current.prev != null) {
					current.prev.next = current;
				}
				if (current.next != null) {
					current.next.prev = current;
				}
			}

			public void OnAfterLink() {
				return;
			}
			
			public void OnAfterValidate() {
				return;
			}
		}
		
		#region Static
		public class Static : Facade<Cost.Flyweight> {
			private static Cost.Static instance = new Cost.Static();
			public static Cost.Static Instance { get { return instance; } }
			
			public Static() : base(new Cost.Extend()) {
			}
		}
		#endregion
	}
}
