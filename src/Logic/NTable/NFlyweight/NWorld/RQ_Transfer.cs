/*
 * Loads the Transfer table, where each row names a source NPC by code, a destination Place and a
 * list of conditions. Each condition's Type is tied to the strategy names registered on the
 * facade. While rows load, Extend groups them by NPC code into WorldTransferList. The separate
 * static step OnAfterBinaryLink resolves each row's NPC in the Dummy binary container and appends
 * the row to that NPC's TransferList, so it has to run after that container is filled.
 */
namespace Logic.NTable.NFlyweight.NWorld {
		public class Transfer {
		[Swift.Infra.NFlyweight.Flyweight("Transfer")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight> ToolkitFromNPC;
			/// <summary>
			/// Cache for FromNPC; null means no NPC has been found yet.
			/// </summary>
			private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight fromNPC;
			public Swift.Infra.NFlyweight.CodeRef<Place.Flyweight> ToPlace;
			public Swift.Infra.NFlyweight.Elements<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight.ConditionElement> Condition;
			
			public Flyweight() {
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				// The column is read as "FromNPC", while the field is named ToolkitFromNPC because
				// the name FromNPC belongs to the resolved property below.
				this.ToolkitFromNPC = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight>("FromNPC", this);
				this.ToPlace = new Swift.Infra.NFlyweight.CodeRef<Place.Flyweight>("ToPlace", this);
				this.Condition = new Swift.Infra.NFlyweight.Elements<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight.ConditionElement>("Condition", this);
			}
			
			public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight FromNPC {
				get {
					if ((this.fromNPC == null)) {
						// Searches only while the cache is null. A found NPC is kept, but a failed
						// search is repeated on every access.
						this.fromNPC = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(this.ToolkitFromNPC.Value);
					}
					return this.fromNPC;
				}
			}
			
			public static void OnAfterBinaryLink() {
				foreach(Swift.Infra.NFlyweight.AFlyweight element in Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.Container) {
					Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight flyweight = (element as Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight);
					// Rows that share an NPC code land in that NPC's one TransferList, in
					// container order.
					flyweight.FromNPC.Npc.TransferList.Add(flyweight);
				}
			}
			
			public class ConditionElement : Swift.Infra.NFlyweight.AElement {
				public Swift.Infra.NFlyweight.StrategyRef Type;
				public Swift.Infra.NFlyweight.Integer Value;
				
				public ConditionElement() {
					// Ties Type to the ConditionRegister on Static.Instance, whose names are
					// registered in the Static constructor.
					this.Type = new Swift.Infra.NFlyweight.StrategyRef("Type", this, Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.ConditionRegister);
					this.Value = new Swift.Infra.NFlyweight.Integer("Value", this);
				}
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend {
			public Extend() {
			}
			
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
				Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight key = (flyweight as Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight);
				System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight> value;
				// Groups by the raw code string before any linking. For example, two rows with
				// FromNPC "A" produce one key "A" holding both rows in load order.
				bool found = Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.WorldTransferList.TryGetValue(key.ToolkitFromNPC.Value, out value);
				if ((found == false)) {
					value = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight>();
					Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.WorldTransferList.Add(key.ToolkitFromNPC.Value, value);
				}
				value.Add(key);
			}
			
			public void OnAfterLink() {
			}
			
			public void OnAfterValidate() {
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight> {
			/// <summary>
			/// As an instance field it is created before the constructor body registers the four
			/// condition names.
			/// </summary>
			public Swift.Infra.NFlyweight.Register ConditionRegister = new Swift.Infra.NFlyweight.Register();
			private static Logic.NTable.NFlyweight.NWorld.Transfer.Static instance = new Logic.NTable.NFlyweight.NWorld.Transfer.Static();
			
			public Static() : 
					base(new Logic.NTable.NFlyweight.NWorld.Transfer.Extend()) {
				this.ConditionRegister.Regist("Cash");
				this.ConditionRegister.Regist("Gold");
				this.ConditionRegister.Regist("Level");
				this.ConditionRegister.Regist("Metho");
				// Created here rather than at load time, so OnAfterLoad can add to it from the
				// first row on.
				this.WorldTransferList = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight>>();
			}
			
			public static Logic.NTable.NFlyweight.NWorld.Transfer.Static Instance {
				get {
					return instance;
				}
			}
			
			public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight>> WorldTransferList {
				get;
				private set;
			}
		}
	}
}
