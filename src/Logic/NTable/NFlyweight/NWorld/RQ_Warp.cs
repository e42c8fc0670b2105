/*
 * Loads the Warp table, whose rows link a source Place to an optional destination Place. Rows also
 * carry quest-based on and off conditions and an optional portal dummy. Each condition element
 * finds its quest task lazily through the Task binary parent container and caches the result. When
 * Export is set, OnAfterLink records each warp in its destination world's WarpList_In and its
 * source world's WarpList. It also adds the destination world to the source world's AllowWorldList
 * once.
 */
namespace Logic.NTable.NFlyweight.NWorld {
		public class Warp {
		[Swift.Infra.NFlyweight.Flyweight("Warp")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.CodeRef<Place.Flyweight> FromPlace;
			public Swift.Infra.NFlyweight.CodeRef<Place.Flyweight> ToPlace;
			public Swift.Infra.NFlyweight.Bool OnOffConditionHideDefault;
			public Swift.Infra.NFlyweight.Elements<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight.OnConditionElement> OnCondition;
			public Swift.Infra.NFlyweight.Elements<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight.OffConditionElement> OffCondition;
			/// <summary>
			/// Holds the column reference; the PortalDummyCode property returns the resolved dummy
			/// row.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight> portalDummyCode;
			private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
			public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> ChangeTaskList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
			
			public Flyweight() {
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.FromPlace = new Swift.Infra.NFlyweight.CodeRef<Place.Flyweight>("FromPlace", this);
				this.ToPlace = new Swift.Infra.NFlyweight.CodeRef<Place.Flyweight>("ToPlace", this);
				this.OnOffConditionHideDefault = new Swift.Infra.NFlyweight.Bool("OnOffConditionHideDefault", this);
				this.OnOffConditionHideDefault.SetDefault(false);
				this.OnCondition = new Swift.Infra.NFlyweight.Elements<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight.OnConditionElement>("OnCondition", this);
				this.OffCondition = new Swift.Infra.NFlyweight.Elements<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight.OffConditionElement>("OffCondition", this);
				this.portalDummyCode = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight>("PortalDummyCode", this);
				// Both the portal dummy and ToPlace may be left empty. FromPlace is not nullable,
				// which is why OnAfterLink reads its SheetWorld without a check.
				this.portalDummyCode.SetNullable();
				this.ToPlace.SetNullable();
			}
			
			public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight PortalDummyCode {
				get {
					if ((this.dummy == null)) {
						// Only a found dummy is cached. A null result is searched again on the
						// next read.
						this.dummy = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(this.portalDummyCode.Value);
					}
					return this.dummy;
				}
			}
			
			public class OnConditionElement : Swift.Infra.NFlyweight.AElement {
				/// <summary>
				/// Here the quest code is a reference to a Task row, while OffConditionElement
				/// keeps it as plain text. Both resolve it the same way in QuestFlyweight.
				/// </summary>
				public Swift.Infra.NFlyweight.ParentCodeRef<Logic.NTable.NFlyweight.NQuest.Task.Flyweight> QuestCode;
				public Swift.Infra.NFlyweight.Integer QuestSubIndex;
				private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questflyweight;
				
				public OnConditionElement() {
					this.QuestCode = new Swift.Infra.NFlyweight.ParentCodeRef<Logic.NTable.NFlyweight.NQuest.Task.Flyweight>("QuestCode", this);
					this.QuestSubIndex = new Swift.Infra.NFlyweight.Integer("QuestSubIndex", this);
					this.QuestSubIndex.SetDefault(0);
				}
				
				public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight QuestFlyweight {
					get {
						if ((questflyweight == null)) {
							// Finds the top-level task for the code. A miss returns null without
							// caching, so later reads search again.
							Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweightTask = Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer.SearchCode(this.QuestCode.Value);
							if ((flyweightTask == null)) {
								return null;
							}
							// QuestSubIndex picks a step from the task's TaskTree. With the
							// default 0, the step keyed 0 is used if the tree has one.
							flyweightTask.TaskTree.TryGetValue(this.QuestSubIndex.Value, out questflyweight);
							if ((questflyweight == null)) {
								// If the index is not in the tree, it falls back to the last task
								// of the NextTask chain. For example, a chain A -> B -> C with an
								// unknown index resolves to C.
								questflyweight = flyweightTask;
								while ((questflyweight.NextTask != null)) {
									questflyweight = questflyweight.NextTask;
								}
							}
							// questflyweight is now set, so later reads return it without
							// searching.
							return questflyweight;
						}
						else {
							return questflyweight;
						}
					}
				}
			}
			
			public class OffConditionElement : Swift.Infra.NFlyweight.AElement {
				public Swift.Infra.NFlyweight.Text QuestCode;
				public Swift.Infra.NFlyweight.Integer QuestSubIndex;
				private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questflyweight;
				/// <summary>
				/// Defaults to false, so a row that leaves the column empty does not hide the
				/// portal.
				/// </summary>
				public Swift.Infra.NFlyweight.Bool PortalHide;
				
				public OffConditionElement() {
					this.QuestCode = new Swift.Infra.NFlyweight.Text("QuestCode", this);
					this.QuestSubIndex = new Swift.Infra.NFlyweight.Integer("QuestSubIndex", this);
					this.PortalHide = new Swift.Infra.NFlyweight.Bool("PortalHide", this);
					this.QuestSubIndex.SetDefault(0);
					this.PortalHide.SetDefault(false);
				}
				
				public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight QuestFlyweight {
					get {
						if ((questflyweight == null)) {
							// Same lookup, fallback and caching as
							// OnConditionElement.QuestFlyweight, using the text code.
							Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweightTask = Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer.SearchCode(this.QuestCode.Value);
							if ((flyweightTask == null)) {
								return null;
							}
							flyweightTask.TaskTree.TryGetValue(this.QuestSubIndex.Value, out questflyweight);
							if ((questflyweight == null)) {
								questflyweight = flyweightTask;
								while ((questflyweight.NextTask != null)) {
									questflyweight = questflyweight.NextTask;
								}
							}
							return questflyweight;
						}
						else {
							return questflyweight;
						}
					}
				}
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend {
			public Extend() {
			}
			
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
			}
			
			public void OnAfterLink() {
				// The world lists are built only when the framework's Export flag is set.
				// Otherwise this hook changes nothing.
				if ((Swift.Infra.NFlyweight.Static.Export == false)) {
					return;
				}
				foreach(Swift.Infra.NFlyweight.AFlyweight element in Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance.Container) {
					Logic.NTable.NFlyweight.NWorld.Warp.Flyweight flyweight = (element as Logic.NTable.NFlyweight.NWorld.Warp.Flyweight);
					// A warp with an empty or unresolved ToPlace is skipped, so it appears in
					// neither world's lists.
					if ((flyweight.ToPlace.Flyweight == null)) {
						continue;
					}
					// SheetWorld is the Place row's reference to its World, and its Flyweight is
					// that World row.
					Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.World.Flyweight> toWorld = flyweight.ToPlace.Flyweight.SheetWorld;
					toWorld.Flyweight.WarpList_In.Add(flyweight);
					Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.World.Flyweight> fromWorld = flyweight.FromPlace.Flyweight.SheetWorld;
					fromWorld.Flyweight.WarpList.Add(flyweight);
					// The Contains check stops AllowWorldList from taking duplicates when several
					// warps join the same two worlds. WarpList and WarpList_In still get one entry
					// per warp.
					if ((fromWorld.Flyweight.AllowWorldList.Contains(toWorld.Flyweight) == false)) {
						fromWorld.Flyweight.AllowWorldList.Add(toWorld.Flyweight);
					}
				}
			}
			
			public void OnAfterValidate() {
				foreach(Swift.Infra.NFlyweight.AFlyweight element in Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance.Container) {
					Logic.NTable.NFlyweight.NWorld.Warp.Flyweight sheet = (element as Logic.NTable.NFlyweight.NWorld.Warp.Flyweight);
					foreach(Warp.Flyweight.OnConditionElement element1 in sheet.OnCondition) {
						if (((element1.QuestCode.Value != null) 
									&& !string.IsNullOrEmpty(element1.QuestCode.Value))) {
						}
					}
					foreach(Warp.Flyweight.OffConditionElement element1 in sheet.OffCondition) {
						if (((element1.QuestCode.Value != null) 
									&& !string.IsNullOrEmpty(element1.QuestCode.Value))) {
						}
					}
				}
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> {
			/// <summary>
			/// Built by the static initializer, so the facade and its Extend exist before Instance
			/// is first read.
			/// </summary>
			private static Logic.NTable.NFlyweight.NWorld.Warp.Static instance = new Logic.NTable.NFlyweight.NWorld.Warp.Static();
			
			public Static() : 
					base(new Logic.NTable.NFlyweight.NWorld.Warp.Extend()) {
			}
			
			public static Logic.NTable.NFlyweight.NWorld.Warp.Static Instance {
				get {
					return instance;
				}
			}
		}
	}
}
