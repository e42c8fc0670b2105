/*
 * Drives the field quest menu. Open loads the menu object once through Loader and stores it on
 * Static.Instance.Field.QuestMenu; the load callback then wires the button handlers, resets the
 * header, fills the lists and selects a quest. RefreshList rebuilds the recommend list and the
 * main quest list from the field's complete, process, start and drawnear lists, and BuildQuestItem
 * gives each row its idle look, progress state and alarm button. SelectQuest moves the highlight
 * from the previously selected row to the new one through SetItemActive, which also fills the
 * detail panel with the portrait, level, navigation, passive, reward and summary rows. Every
 * method after Open reads the shared Field.QuestMenu.Control, so each needs a loaded menu; Close
 * unloads it and clears the reference.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using BinaryFlyweight = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;
using NGameObject.NControl;
using NGameObject.NControl.NQuestMenu;
using NGameProcess.NField.NHandler.NControl.NQuestMenu;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Holds no state of its own; all state lives on Static.Instance.Field (QuestMenu and Quest)
	/// and on the loaded control.
	/// </summary>
	public static class QuestMenu
	{
		/// <summary>
		/// Puts a freshly loaded control into its blank state. It attaches a new handler object to
		/// each button and popup button, then hides the type icons, the NPC info set and both
		/// popups, and empties the title and NPC name. LoadComplete calls it before any list is
		/// filled, so SelectQuest later turns on only the pieces it needs.
		/// </summary>
		public static void Initialize(){
			NGameObject.NControl.QuestMenu control = Static.Instance.Field.QuestMenu.Control;
			
			control.CloseButton.Handler = new NHandler.NControl.NQuestMenu.Close();
			control.NavigationEnableButton.Handler = new NHandler.NControl.NQuestMenu.Navigation();
			control.GiveupEnableButton.Handler = new Giveup();
			
			control.QuestGiveupPopup.ConfirmButton.Handler = new GiveupConfirm();
			control.QuestGiveupPopup.CancelButton.Handler = new GiveupCancel();
			control.QuestNavigationPopup.ConfirmButton.Handler = new NavigationConfirm();
			control.QuestNavigationPopup.CancelButton.Handler = new NavigationCancel();
			
			control.MenuSet.SetActive(true);
			
			control.EpicIcon.SetActive(false);
			control.NormalIcon.SetActive(false);
			
			control.TitleText.SetText(string.Empty);

			// Both recommend-level texts start disabled; once a quest is selected, SetItemActive
			// enables exactly one of them.
			control.EnableLevelText.Disable();
			control.DisableLevelText.Disable();
			
			control.NpcInfoSet.SetActive(false);
			control.NpcNameText.SetText(string.Empty);			
			
			control.QuestGiveupPopup.gameObject.SetActive(false);
			control.QuestNavigationPopup.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Opens the menu and can focus a task once it has loaded. When a menu object already
		/// exists, it only calls NUI.Menu.Disable(true) and returns, so no reload happens and the
		/// focus argument is not used.
		/// </summary>
		public static void Open(BinaryFlyweight focus = null){
			NGameObject.NObject.Field field = Static.Instance.Field;
			if(field.QuestMenu != null){
				NUI.Menu.Disable(true);
				return;
			}
			
			// The callback binds to whichever LoadComplete overload matches the loader's callback
			// type. LoadComplete reads FocusTask, so it sees the value set on the next line only
			// when the callback runs after Load has returned.
			field.QuestMenu = Loader<NGameObject.NObject.NField.NControl.QuestMenu>.Load(LoadComplete);
			field.QuestMenu.FocusTask = focus;
		}
		
		/// <summary>
		/// Finishes opening once the loaded object is in place. It checks the object, resets the
		/// control, clears the selection, picks the recommend layout, builds the lists and selects
		/// a quest. SelectedTask is set to null first, so SelectQuest compares against no earlier
		/// selection.
		/// </summary>
		private static void LoadComplete(NGameObject.NObject.NField.NControl.QuestMenu objectControl){
			NGameObject.NObject.Field field = Static.Instance.Field;

			NUI.Menu.Disable(true);

			// The loaded control must be the instance Open stored in field.QuestMenu, because
			// every later call reads it through the field and not through this argument.
			Swift.Infra.Trace.Assert(objectControl == field.QuestMenu);
			Initialize();

			field.QuestMenu.Control.Enable();
			field.QuestMenu.Control.SelectedTask = null;
			
			// The two-row recommend layout is used only when both the recommended task and the
			// recommended event task exist; a single recommended task is listed in the one-row
			// layout (RecommendQuestList1).
			field.QuestMenu.Control.SetRecommendQuest(false);
			if(field.Quest.Recommend.Task != null && field.Quest.Recommend.EventTask != null){
				field.QuestMenu.Control.SetRecommendQuest(true);
			}
			
			RefreshList();
			// A focus passed to Open wins; otherwise the RecommendTask chosen by RefreshList is
			// selected. If that is also null, SelectQuest returns at once because SelectedTask is
			// null as well.
			if(field.QuestMenu.FocusTask != null){
				SelectQuest(field.QuestMenu.FocusTask);
			}
			else{
				SelectQuest(field.QuestMenu.Control.RecommendTask);
			}
		}
		
		/// <summary>
		/// Two-argument loader callback. It hands the object and context to field.LoadCompleteUI,
		/// runs the one-argument overload on field.QuestMenu, and then applies fonts to the whole
		/// control after the rows exist.
		/// </summary>
		private static void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context){
			NGameObject.NObject.Field field = Static.Instance.Field;
			field.LoadCompleteUI(obj, context);
			LoadComplete(field.QuestMenu);
			
			NGameProcess.NField.NHandler.NControl.Common.SetFont(field.QuestMenu.Control);
		}
		
		/// <summary>
		/// Unloads the stored menu object and clears the field reference, so the next Open loads a
		/// fresh one and runs Initialize again.
		/// </summary>
		public static void Close(){
			Loader<NGameObject.NObject.NField.NControl.QuestMenu>.Unload(Static.Instance.Field.QuestMenu);
			Static.Instance.Field.QuestMenu = null;
		}
		
		/// <summary>
		/// Rebuilds both lists from scratch. The main list takes non-tutorial tasks from
		/// CompleteList, ProcessList, StartList and DrawnearList, in that order. It leaves out the
		/// two recommended tasks, which go only into the recommend list; for example, if
		/// Recommend.Task is also in ProcessList, it appears once, in the recommend list.
		/// </summary>
		public static void RefreshList(){
			NGameObject.NObject.Field field = Static.Instance.Field;
			NGameObject.NControl.QuestMenu control = field.QuestMenu.Control;
			// Positions are reset before removal and again after filling, so both lists start at
			// their top after each rebuild.
			control.RecommendQuestList.ResetPosition();
			control.RecommendQuestList.RemoveAll();
			control.QuestList.ResetPosition();
			control.QuestList.RemoveAll();
			
			foreach(BinaryFlyweight task in Static.Instance.Field.Quest.CompleteList){
				if(task.Quest.Sort == BinaryFlyweight.ESort.Tutorial){
					continue;
				}
				if(field.Quest.Recommend.Task == task){
					continue;
				}
				if(field.Quest.Recommend.EventTask == task){
					continue;
				}
				
				// Add returns the row component for the new item; BuildQuestItem works on it as a
				// QuestItem.
				QuestItem questItem = control.QuestList.Add(new UIBase.NComponent.NList.ListItem()) as QuestItem;
				BuildQuestItem(questItem, task);
			}
			
			foreach(BinaryFlyweight task in Static.Instance.Field.Quest.ProcessList){
				if(task.Quest.Sort == BinaryFlyweight.ESort.Tutorial){
					continue;
				}
				if(field.Quest.Recommend.Task == task){
					continue;
				}
				if(field.Quest.Recommend.EventTask == task){
					continue;
				}
				
				QuestItem questItem = control.QuestList.Add(new UIBase.NComponent.NList.ListItem()) as QuestItem;
				BuildQuestItem(questItem, task);
			}
			
			// A task is added once for each list it appears in. The three skip checks are the same
			// in all four loops, so any change to the filter has to be made in each loop.
			foreach(BinaryFlyweight task in Static.Instance.Field.Quest.StartList){
				if(task.Quest.Sort == BinaryFlyweight.ESort.Tutorial){
					continue;
				}
				if(field.Quest.Recommend.Task == task){
					continue;
				}
				if(field.Quest.Recommend.EventTask == task){
					continue;
				}
				
				QuestItem questItem = control.QuestList.Add(new UIBase.NComponent.NList.ListItem()) as QuestItem;
				BuildQuestItem(questItem, task);
			}
			
			foreach(BinaryFlyweight task in Static.Instance.Field.Quest.DrawnearList){
				if(task.Quest.Sort == BinaryFlyweight.ESort.Tutorial){
					continue;
				}
				if(field.Quest.Recommend.Task == task){
					continue;
				}
				if(field.Quest.Recommend.EventTask == task){
					continue;
				}
				
				QuestItem questItem = control.QuestList.Add(new UIBase.NComponent.NList.ListItem()) as QuestItem;
				BuildQuestItem(questItem, task);
			}
			
			// Recommend list cases: only Task gives one item; Task plus EventTask gives two items,
			// task first; only EventTask gives one item; neither shows the empty placeholder.
			if(field.Quest.Recommend.Task != null && field.Quest.Recommend.EventTask == null){
				control.RecommendEmptySet.SetActive(false);
				// RecommendTask and RecommendEventTask are written only in the branches that have
				// them; LoadComplete selects RecommendTask when no focus was given.
				control.RecommendTask = field.Quest.Recommend.Task;
				QuestItem questItem = control.RecommendQuestList.Add(new UIBase.NComponent.NList.ListItem(), true) as QuestItem;
				BuildQuestItem(questItem, field.Quest.Recommend.Task);
			}
			else if(field.Quest.Recommend.Task != null && field.Quest.Recommend.EventTask != null){
				control.RecommendEmptySet.SetActive(false);
				control.RecommendTask = field.Quest.Recommend.Task;
				control.RecommendEventTask = field.Quest.Recommend.EventTask;
				
				QuestItem questItem = control.RecommendQuestList.Add(new UIBase.NComponent.NList.ListItem(), true) as QuestItem;
				BuildQuestItem(questItem, field.Quest.Recommend.Task);
				QuestItem eventItem = control.RecommendQuestList.Add(new UIBase.NComponent.NList.ListItem(), true) as QuestItem;
				BuildQuestItem(eventItem, field.Quest.Recommend.EventTask);
			}
			else if(field.Quest.Recommend.EventTask != null){
				control.RecommendEmptySet.SetActive(false);
				control.RecommendEventTask = field.Quest.Recommend.EventTask;
				
				QuestItem eventItem = control.RecommendQuestList.Add(new UIBase.NComponent.NList.ListItem(), true) as QuestItem;
				BuildQuestItem(eventItem, field.Quest.Recommend.EventTask);
			}
			else{
				control.RecommendEmptySet.SetActive(true);
			}
			
			// The main list is sorted only when it has rows; an empty list shows QuestEmptySet
			// instead. The recommend list is never sorted, so its rows keep the task-then-event
			// order set above.
			if(0 < control.QuestList.ListItem.Count){
				control.QuestEmptySet.SetActive(false);
				control.QuestList.Sort();
			}
			else{
				control.QuestEmptySet.SetActive(true);
			}
			
			control.RecommendQuestList.ResetPosition();
			control.QuestList.ResetPosition();

			// Fonts are applied after all rows are added, so the new rows get them too.
			NGameProcess.NField.NHandler.NControl.Common.SetFont(control);
		}
		
		/// <summary>
		/// Sets up one row in its idle, unselected look. Every icon and frame is switched off first
		/// so that exactly the ones chosen below end up visible. Then the title, type icon,
		/// progress frame and alarm button are set from the task.
		/// </summary>
		private static void BuildQuestItem(QuestItem questItem, BinaryFlyweight taskFlyweight){
			// Each row gets its own SelectQuest handler and passes itself as the return key, the
			// same pattern the alarm button uses below.
			questItem.SelectButton.Handler = new NHandler.NControl.NQuestMenu.SelectQuest();
			questItem.SelectButton.SetReturnKey(questItem);
			questItem.TaskFlyweight = taskFlyweight;
			
			questItem.IdleTitleText.Enable();
			questItem.ActiveTitleText.Disable();
			
			questItem.ProcessIcon.SetActive(false);
			questItem.WaitIcon.SetActive(false);
			
			questItem.IdleEpicIcon.SetActive(false);
			questItem.IdleNormalIcon.SetActive(false);
			questItem.ActiveEpicIcon.SetActive(false);
			questItem.ActiveNormalIcon.SetActive(false);
			
			questItem.IdleWaitFrame.SetActive(false);
			questItem.IdleProcessFrame.SetActive(false);
			questItem.ActiveWaitFrame.SetActive(false);
			questItem.ActiveProcessFrame.SetActive(false);
			
			questItem.IdleEventIcon.SetActive(false);
			questItem.ActiveEventIcon.SetActive(false);

			// Title text comes from the client-side quest description paired with the task. When
			// the pair is not of that type, both titles keep whatever text they already had.
			ClientLogic.Table.NXml.Quest.Flyweight desc = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
			if(desc != null){
				string title = desc.Title;
				questItem.IdleTitleText.SetText(title);
				questItem.ActiveTitleText.SetText(title);
			}

			// A sort other than Epic, Event or Normal gets no type icon here, while SetItemActive
			// shows the normal icon for any sort that is not Epic or Event.
			if(taskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Epic){
				questItem.IdleEpicIcon.SetActive(true);
			}
			else if(taskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Event){
				//퀘스트항목 종류도 "이벤트형"일 때.
				questItem.IdleEventIcon.SetActive(true);
			}
			else if(taskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Normal){
				questItem.IdleNormalIcon.SetActive(true);
			}
			
			Logic.NFeature.NProperty.Quest.Task runTask = null;
			// A task counts as running when the user's TaskTree has an entry under its QuestIndex.
			// That entry is kept on the row as RunTask and chooses the process or wait frame, both
			// here and in SetItemActive.
			if(Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(taskFlyweight.Quest.QuestIndex, out runTask)){//퀘스트창에 퀘스트가 있다면~
				questItem.RunTask = runTask;
				questItem.ProcessIcon.SetActive(true);
				questItem.IdleProcessFrame.SetActive(true);
			}//받지 않은 퀘스트라면?
			else{
				questItem.RunTask = null;
				questItem.WaitIcon.SetActive(true);
				questItem.IdleWaitFrame.SetActive(true);
			}
			
			NGameObject.NObject.Field field = Static.Instance.Field;
			// The alarm button is usable for running tasks and for tasks in StartList; any other
			// task shows AlarmDummy with the button disabled. The button's on or off state follows
			// whether SortedAlarmTree holds the task's QuestIndex.
			if(questItem.RunTask == null && !field.Quest.StartList.Contains(taskFlyweight)){
				questItem.AlarmButton.Disable();
				questItem.AlarmDummy.SetActive(true);
			}
			else{
				questItem.AlarmDummy.SetActive(false);
				questItem.AlarmButton.Enable();
				questItem.AlarmButton.Handler = new CheckAlarm();
				questItem.AlarmButton.SetReturnKey(questItem);
				
				if(field.Quest.SortedAlarmTree.ContainsKey(taskFlyweight.QuestIndex)){
					questItem.AlarmButton.SetState(true, true);
				}
				else{
					questItem.AlarmButton.SetState(false, true);
				}
			}
		}
		
		/// <summary>
		/// Highlights the row for a task in both lists and fills the detail panel. With refresh
		/// false, asking for the already selected task does nothing. With refresh true, the same
		/// row is deactivated and activated again, which rebuilds the panel from current quest
		/// data.
		/// </summary>
		public static void SelectQuest(BinaryFlyweight taskFlyweight, bool refresh = false){
			NGameObject.NControl.QuestMenu control = Static.Instance.Field.QuestMenu.Control;
			
			if(!refresh && control.SelectedTask == taskFlyweight){
				return;
			}
			
			// The previous row is found by reference and the new row by QuestIndex, so
			// SelectedTask ends up holding the row's own flyweight rather than the argument. When
			// taskFlyweight is null or no row matches, the previous row is only deactivated and
			// SelectedTask keeps its old value.
			BinaryFlyweight prevTask = control.SelectedTask;
			
			foreach(UIBase.NComponent.NList.ListItem listItem in control.RecommendQuestList.ListItem){
				QuestItem questItem = listItem.Item as QuestItem;
				if(questItem.TaskFlyweight == prevTask){
					SetItemActive(questItem, false);
				}
				
				if(taskFlyweight != null && questItem.TaskFlyweight.QuestIndex == taskFlyweight.QuestIndex){
					SetItemActive(questItem, true);
					control.SelectedTask = questItem.TaskFlyweight;
				}
			}
			
			// If several rows share the QuestIndex, each of them is activated and SelectedTask
			// ends on the last one found.
			foreach(UIBase.NComponent.NList.ListItem listItem in control.QuestList.ListItem){
				QuestItem questItem = listItem.Item as QuestItem;
				if(questItem.TaskFlyweight == prevTask){
					SetItemActive(questItem, false);
				}
				
				if(taskFlyweight != null && questItem.TaskFlyweight.QuestIndex == taskFlyweight.QuestIndex){
					SetItemActive(questItem, true);
					control.SelectedTask = questItem.TaskFlyweight;
				}
			}
			
			NGameProcess.NField.NHandler.NControl.Common.SetFont(control);
		}
		
		/// <summary>
		/// Switches a row between its idle and selected look, and both paths clear every icon and
		/// frame first. Idle shows the idle title, type icon and frame. Selected shows the active
		/// ones and also rebuilds the whole detail panel: header icon and title, NPC portrait and
		/// name, level texts, buttons and the InfoList rows.
		/// </summary>
		private static void SetItemActive(QuestItem questItem, bool active){
			questItem.IdleEpicIcon.SetActive(false);
			questItem.IdleNormalIcon.SetActive(false);
			questItem.ActiveEpicIcon.SetActive(false);
			questItem.ActiveNormalIcon.SetActive(false);
			
			questItem.IdleProcessFrame.SetActive(false);
			questItem.IdleWaitFrame.SetActive(false);
			questItem.ActiveProcessFrame.SetActive(false);
			questItem.ActiveWaitFrame.SetActive(false);
			
			questItem.IdleEventIcon.SetActive(false);
			questItem.ActiveEventIcon.SetActive(false);

			if(!active){
				questItem.IdleTitleText.Enable();
				questItem.ActiveTitleText.Disable();

				if(questItem.TaskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Epic){
					questItem.IdleEpicIcon.SetActive(true);
				}
				else if(questItem.TaskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Event){
					questItem.IdleEventIcon.SetActive(true);
				}
				else{
					questItem.IdleNormalIcon.SetActive(true);
				}
				
				// RunTask, set by BuildQuestItem, picks the process frame for running tasks and
				// the wait frame for all others.
				if(questItem.RunTask != null){
					questItem.IdleProcessFrame.SetActive(true);
				}
				else{
					questItem.IdleWaitFrame.SetActive(true);
				}
				
				return;
			}
			
			NGameObject.NControl.QuestMenu control = Static.Instance.Field.QuestMenu.Control;
			
			questItem.IdleTitleText.Disable();
			questItem.ActiveTitleText.Enable();
			
			if(questItem.TaskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Epic){
				questItem.ActiveEpicIcon.SetActive(true);
				// The header type icon mirrors the row's icon, with exactly one of the three left
				// on.
				control.EpicIcon.SetActive(true);
				control.EventIcon.SetActive(false);
				control.NormalIcon.SetActive(false);
			}
			else if(questItem.TaskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Event){
				questItem.ActiveEventIcon.SetActive(true);
				control.EpicIcon.SetActive(false);
				control.EventIcon.SetActive(true);
				control.NormalIcon.SetActive(false);
			}
			else{
				questItem.ActiveNormalIcon.SetActive(true);
				control.EpicIcon.SetActive(false);
				control.EventIcon.SetActive(false);
				control.NormalIcon.SetActive(true);
			}
			
			ClientLogic.Table.NXml.Quest.Flyweight desc = questItem.TaskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
			control.TitleText.SetText(desc.Title);
			
			if(!control.NpcInfoSet.activeInHierarchy){
				control.NpcInfoSet.SetActive(true);
			}
			
			// The portrait and player clone from the previous selection are destroyed before a new
			// model is attached, so models from earlier selections do not pile up on
			// NpcAttachPoint.
			if(control.PortraitCreature != null){
				UnityEngine.GameObject.Destroy(control.PortraitCreature.GameObject);
				control.PortraitCreature = null;
			}	
			
			if(control.PlayerCloneOnNPCCreature != null){
				UnityEngine.GameObject.Destroy(control.PlayerCloneOnNPCCreature.GameObject);
				control.PlayerCloneOnNPCCreature = null;
			}

			// Portrait choice, in order: first a PortraitTree entry for the task's SubIndex, where
			// the code "player" means the user's own character and any other code is looked up as
			// a dummy; then the active step's DummyCode; and as a fallback the user's character.
			ClientLogic.Table.NXml.Quest.Flyweight.Portrait portraitDesc = null;
			if(desc.PortraitTree.TryGetValue((ushort)questItem.TaskFlyweight.SubIndex, out portraitDesc)){
				if(portraitDesc.CustomPortrait == "player"){
					control.NpcNameText.SetText(Logic.Static.Entity.User.Property.Player.CharName);
					control.PortraitCreature = Common.AttachUserOnUI(Logic.Static.Entity.User, false, control.NpcAttachPoint, control.NpcAttachPoint);

					// grayfx applies the gray effect to the attached model in both the player and
					// dummy cases of a PortraitTree entry, but not on the DummyCode path below.
					if(portraitDesc.grayfx){
						Common.SetCreatureGrayFx(control, control.PortraitCreature);
					}
				}
				else{
					// If the code finds no dummy, no portrait is attached and NpcNameText is not
					// updated.
					ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(portraitDesc.CustomPortrait) as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
					if(dummy != null){
						string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummy.Language);
						control.NpcNameText.SetText(name);
					
						// QuestUIScalePercent is a percent: 80 gives 0.8, so the model is drawn at
						// 0.8 on x and y. The two-argument Vector3 leaves z at 0.
						float scale = dummy.QuestUIScalePercent / 100f;					
					    control.PortraitCreature = Common.AttachNpcOnUI(dummy, false, control.NpcAttachPoint, control.NpcAttachPoint, new Vector3(scale, scale));
					    control.PortraitCreature.CheckNPCUpdate = true;
					    control.PortraitCreature.NodeChanged = true;
					    
					    if(portraitDesc.grayfx){
							Common.SetCreatureGrayFx(control, control.PortraitCreature);
						}
					}
				}
			}
			else if(questItem.TaskFlyweight.Active.DummyCode != null){
				ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = questItem.TaskFlyweight.Active.DummyCode.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
				string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummy.Language);
				control.NpcNameText.SetText(name);
			
				float scale = dummy.QuestUIScalePercent / 100f;					
			    control.PortraitCreature = Common.AttachNpcOnUI(dummy, false, control.NpcAttachPoint, control.NpcAttachPoint, new Vector3(scale, scale));
			    control.PortraitCreature.CheckNPCUpdate = true;
				control.PortraitCreature.NodeChanged = true;
			}
			else{
				control.NpcNameText.SetText(Logic.Static.Entity.User.Property.Player.CharName);
				control.PortraitCreature = Common.AttachUserOnUI(Logic.Static.Entity.User, false, control.NpcAttachPoint, control.NpcAttachPoint);				
			}
			
			// Not-running task: the wait frame, no giveup, and a navigation button that depends on
			// the start conditions. InfoList is emptied and gets no new rows on this path.
			if(questItem.RunTask == null){
				string message = string.Empty;
				questItem.ActiveWaitFrame.SetActive(true);
				control.InfoList.RemoveAll();
				
				control.GiveupEnableButton.Disable();
				control.GiveupDisableButton.Enable();
				
				bool enable = true;
				
				// Start conditions are checked in StrategyList order, and the first failure stops
				// the loop. A failing condition of type World does not count toward disabling
				// navigation.
				foreach(Swift.Infra.NFlyweight.IStrategy strategy in questItem.TaskFlyweight.Condition.StrategyList){
					NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.IStrategy condition = strategy as NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.IStrategy;
					if(!condition.CheckCondition(questItem.TaskFlyweight) && !(condition is NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.World)){
						enable = false;
						break;
					}
				}
				
				if(!enable){
					control.NavigationEnableButton.Disable();
					control.NavigationDisableButton.Enable();
					control.EnableLevelText.Disable();
					control.DisableLevelText.Enable();
					
					// The recommended-level text uses the same message key in all three branches,
					// formatted with RecommendLevel's index value.
					message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_RecommendLevelValue");
					message = string.Format(message, questItem.TaskFlyweight.Quest.RecommendLevel.Index.Value);
					control.DisableLevelText.SetText(message);
					
					control.QuestDisableSet.SetActive(true);
					control.QuestEnableSet.SetActive(false);
					
					message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_DisableDesc");
					// The number shown is MinLevel minus the player's level; for example, MinLevel
					// 20 at level 15 gives 5. It is computed whichever condition failed, so it can
					// be zero or negative when the failure was not about level.
					message = string.Format(message, questItem.TaskFlyweight.Condition.MinLevel - Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value);
					control.QuestDisableText.SetText(message);
				}
				else{
					control.NavigationEnableButton.Enable();
					control.NavigationDisableButton.Disable();
					control.EnableLevelText.Enable();
					control.DisableLevelText.Disable();
					
					message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_RecommendLevelValue");
					message = string.Format(message, questItem.TaskFlyweight.Quest.RecommendLevel.Index.Value);
					control.EnableLevelText.SetText(message);
					
					control.QuestDisableSet.SetActive(false);
					control.QuestEnableSet.SetActive(true);
				}
			}
			else{
				// Running task: the process frame, giveup unless the quest has DisableGiveup, and
				// navigation always on. InfoList is rebuilt in this order: event remaining time,
				// location, passive entries, reward, summary.
				questItem.ActiveProcessFrame.SetActive(true);
				control.InfoList.RemoveAll();
				control.InfoList.ResetPosition();
				
				if(!questItem.RunTask.QuestFlyweight.DisableGiveup){
					control.GiveupEnableButton.Enable();
					control.GiveupDisableButton.Disable();
				}
				else{
					control.GiveupEnableButton.Disable();
					control.GiveupDisableButton.Enable();
				}
				
				control.NavigationEnableButton.Enable();
				control.NavigationDisableButton.Disable();
				control.EnableLevelText.Enable();
				control.DisableLevelText.Disable();
				
				string recommendLevelMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_RecommendLevelValue");
				recommendLevelMessage = string.Format(recommendLevelMessage, questItem.TaskFlyweight.Quest.RecommendLevel.Index.Value);
				control.EnableLevelText.SetText(recommendLevelMessage);
				
				control.QuestDisableSet.SetActive(false);
				control.QuestEnableSet.SetActive(false);
				
				// passive comes from Quest.CheckPassive on the running task. When it is true and a
				// NextTask exists, the navigation search, the memo and the summary all use
				// NextTask instead of the current step.
				bool passive = Quest.CheckPassive(questItem.RunTask);
				if(questItem.TaskFlyweight.Quest.Sort == BinaryFlyweight.ESort.Event && 
					questItem.TaskFlyweight.Quest.Event.StartTime < questItem.TaskFlyweight.Quest.Event.EndTime &&
						questItem.TaskFlyweight.Quest.Event.StartTime != System.DateTime.MinValue && questItem.TaskFlyweight.Quest.Event.StartTime != System.DateTime.MaxValue && 
							questItem.TaskFlyweight.Quest.Event.EndTime != System.DateTime.MinValue && questItem.TaskFlyweight.Quest.Event.EndTime != System.DateTime.MaxValue){
					//퀘스트 항목 종류가 "이벤트 형" 이면서 "의뢰 시작 시간이 의뢰 종료 시간보다 작고" + "의뢰 시작 시간에 최솟값이나 최댓값이 아니며" + "의뢰 종료 시간에 최솟값이나 최댓값이 아닐 때."
					QuestInfoItem remainTimeItem = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem; //남은시간 표시란 추가.
					remainTimeItem.RemainTimeRun = true; //실시간 표시여부에선 true값.
					remainTimeItem.EndTime = questItem.TaskFlyweight.Quest.Event.EndTime; //남은시간 표시란의 종료시각은 의뢰의 종료시각으로 설정.
					remainTimeItem.SetType(QuestInfoItem.EType.RemainTimeSet);
					
					QuestInfoItem dotLineItem1 = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					dotLineItem1.SetType(QuestInfoItem.EType.DotLine);
				}
				
				bool navigation = false;
				Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight;
				Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight;
				List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> warpList;
				// SearchTarget reports through its out values; of these, only worldFlyweight is
				// used below, to name the location row.
				if(passive && questItem.RunTask.TaskFlyweight.NextTask != null){
					navigation = Navigation.SearchTarget(questItem.RunTask.TaskFlyweight.NextTask, out worldFlyweight, out dummyFlyweight, out warpList);
				}
				else{
					navigation = Navigation.SearchTarget(questItem.RunTask.TaskFlyweight, out worldFlyweight, out dummyFlyweight, out warpList);
				}
				
				//위치표시항목 표시하기.
				if(navigation){
					// The location row shows the localized world name of the navigation target,
					// followed by a dot line.
					ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldDesc = worldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
					string worldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(worldDesc.WorldName);

					QuestInfoItem locationItem = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					locationItem.SetType(QuestInfoItem.EType.LocationSet);
					locationItem.LocationValue.SetText(worldName);
					
					QuestInfoItem dotLineItem2 = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					dotLineItem2.SetType(QuestInfoItem.EType.DotLine);
				}
				
				//보상, 진행중 보상 항목 표시하기.
				bool first = true;
				// first makes sure the PassiveLabel header and its dot line are added only once,
				// before the first passive row of any kind. That row can come from an Item or Tag
				// passive or from the memo below. Passives of other sorts add nothing.
				foreach(KeyValuePair<byte, Logic.NFeature.NProperty.Quest.Passive> pair in questItem.RunTask.PassiveTree){
					if(pair.Value.Flyweight.eSort == Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.EPassive.Item){ //피래그의 종류가 아이템이라면.
						if(first){
							QuestInfoItem passiveLabel = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							passiveLabel.SetType(QuestInfoItem.EType.PassiveLabel);
							QuestInfoItem dotLineItem3 = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							dotLineItem3.SetType(QuestInfoItem.EType.DotLine);
							first = false;
						}
						
						Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight logicItem = pair.Value.Flyweight.Flyweight as Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
						ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
						
						QuestInfoItem itemValue = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
						itemValue.SetType(QuestInfoItem.EType.ItemValue);
						itemValue.ItemValueIcon.SetSprite(itemFlyweight.IconName, true);
						
						// Item passives show the item's icon plus the text from
						// Quest.BuildPassiveText; Tag passives show only the text.
						string itemName = Quest.BuildPassiveText(pair.Value);
						itemValue.ItemValueText.SetText(itemName);
					}
					else if(pair.Value.Flyweight.eSort == Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.EPassive.Tag){ //진행우너인 Tag형태일 때.
						if(first){
							QuestInfoItem passiveLabel = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							passiveLabel.SetType(QuestInfoItem.EType.PassiveLabel);
							QuestInfoItem dotLineItem3 = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							dotLineItem3.SetType(QuestInfoItem.EType.DotLine);
							first = false;
						}

						QuestInfoItem tagValue = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
						tagValue.SetType(QuestInfoItem.EType.QuestValue);

						string tagText = Quest.BuildPassiveText(pair.Value);
						tagValue.QuestValueText.SetText(tagText); //"Tag형식의 패시브"는 조건을 만족해도 항상 값도 보여주도록 하였다.

					}
				}
				
				if(passive && questItem.RunTask.TaskFlyweight.NextTask != null){
					string passiveMemo = string.Empty;
					// For a passive step, the memo for NextTask's SubIndex is used when one
					// exists. Otherwise the row names NextTask's target dummy followed by the
					// UIQuestMenu_PassiveMove text. Nothing is added if no target is found.
					if(desc.ActiveMemo.TryGetValue((ushort)questItem.RunTask.TaskFlyweight.NextTask.SubIndex, out passiveMemo)){
						if(first){
							QuestInfoItem passiveLabel = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							passiveLabel.SetType(QuestInfoItem.EType.PassiveLabel);
							QuestInfoItem dotLineItem3 = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							dotLineItem3.SetType(QuestInfoItem.EType.DotLine);
							first = false;
						}
						
						passiveMemo = NTag.Static.Instance.ConvertWithoutPassiveMemo(questItem.RunTask.TaskFlyweight.NextTask, passiveMemo);
						
						QuestInfoItem valueMemo = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
						valueMemo.SetType(QuestInfoItem.EType.QuestValue);
						valueMemo.QuestValueText.SetText(passiveMemo);
					}
					else{
						Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight navigationDummy = Quest.SearchTarget(questItem.RunTask.TaskFlyweight.NextTask);			
						if(navigationDummy != null){
							ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyDesc = navigationDummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
							string targetName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummyDesc.Language);
							string moveText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_PassiveMove");

							if(first){
								QuestInfoItem passiveLabel = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
								passiveLabel.SetType(QuestInfoItem.EType.PassiveLabel);
								QuestInfoItem dotLineItem3 = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
								dotLineItem3.SetType(QuestInfoItem.EType.DotLine);
								first = false;
							}
							
							QuestInfoItem valueMemo = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							valueMemo.SetType(QuestInfoItem.EType.QuestValue);
							valueMemo.QuestValueText.SetText(targetName + moveText);
						}
					}
				}

				BinaryFlyweight rewardTask = questItem.RunTask.QuestFlyweight.RewardTask;
				if(rewardTask != null){//완료보상에 해당되는 값은
					// A NewLine separates the reward block from the rows above it. It is skipped
					// when InfoList is still empty, so the block does not start with a gap.
					if(control.InfoList.ListItem.Count != 0){
						QuestInfoItem newLine = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
						newLine.SetType(QuestInfoItem.EType.NewLine);
					}
					
					QuestInfoItem rewardLabel = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					rewardLabel.SetType(QuestInfoItem.EType.RewardLabel);
					QuestInfoItem dotLine = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					dotLine.SetType(QuestInfoItem.EType.DotLine);

					// Money and experience from the class reward and the common reward are summed
					// into one row each; for example, 100 plus 50 money shows as a single +150
					// row. Item rows are listed separately for each source.
					int money = 0;
					int experience = 0;	
					
					Logic.NTable.NFlyweight.NQuest.Reward.Flyweight rewardFlyweight = null;
					// The class-specific reward is looked up by the player's job class. A missing
					// entry leaves rewardFlyweight null, and then only the common reward counts.
					rewardTask.Reward.ClassTree.TryGetValue(Logic.Static.Entity.User.Property.Player.Job.Class, out rewardFlyweight);
					if(rewardFlyweight != null){
						money += rewardFlyweight.Reward.Money.Value;
						experience += rewardFlyweight.Reward.Experience.Value;
						foreach(Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo itemInfo in rewardFlyweight.Reward.ItemElements){
							ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemDesc = itemInfo.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
							QuestInfoItem itemValue = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							itemValue.SetType(QuestInfoItem.EType.ItemValue);
							itemValue.ItemValueIcon.SetSprite(itemDesc.IconName, true);
							
							string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemDesc.Language);
							StringBuilder builder = new StringBuilder();
							builder.Append(itemName);
							// A count suffix is added only above one: count 3 gives "Name x3",
							// while count 1 gives just "Name".
							if(1 < itemInfo.Count.Value){
								builder.Append(" x");
								builder.Append(itemInfo.Count.Value);
							}
							
							itemValue.ItemValueText.SetText(builder.ToString());
						}
					}
					
					Logic.NTable.NFlyweight.NQuest.Reward.Flyweight commonRewardFlyweight = rewardTask.Reward.CommonFlyweight;
					if(commonRewardFlyweight != null){
						money += commonRewardFlyweight.Reward.Money.Value;
						experience += commonRewardFlyweight.Reward.Experience.Value;
						foreach(Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo itemInfo in commonRewardFlyweight.Reward.ItemElements){
							ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemDesc = itemInfo.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
							QuestInfoItem itemValue = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
							itemValue.SetType(QuestInfoItem.EType.ItemValue);
							itemValue.ItemValueIcon.SetSprite(itemDesc.IconName, true);
							
							string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemDesc.Language);
							StringBuilder builder = new StringBuilder();
							builder.Append(itemName);
							if(1 < itemInfo.Count.Value){
								builder.Append(" x");
								builder.Append(itemInfo.Count.Value);
							}
							
							itemValue.ItemValueText.SetText(builder.ToString());
						}
					}
					
					if(0 < money){//돈보상항목이 0보다 클 때만 표시하기.
						QuestInfoItem moneyValue = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
						moneyValue.SetType(QuestInfoItem.EType.MoneyValue);
			
						string moneyText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_RewardMoney");
						StringBuilder moneyBuilder = new StringBuilder();
						moneyBuilder.Append(moneyText);
						moneyBuilder.Append(" +");
						// money is positive here, so the cast to ulong keeps its value before
						// Common.FormatMoneyType formats it.
						moneyBuilder.Append(Common.FormatMoneyType((ulong)money));
						
						moneyValue.MoneyValueText.SetText(moneyBuilder.ToString());
					}
					
					if(0 < experience){//경험치보상항목이 0보다 클 때만 표시하기.
						QuestInfoItem expValue = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
						expValue.SetType(QuestInfoItem.EType.ExpValue);
						
						string expText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestMenu_RewardExp");
						StringBuilder expBuilder = new StringBuilder();
						expBuilder.Append(expText);
						expBuilder.Append(" +");
						expBuilder.Append(experience);
						
						expValue.ExpValueText.SetText(expBuilder.ToString());
					}
				}
			
				// Summary source: ActiveSummaryTree, keyed by NextTask's SubIndex, for a passive
				// step with a next task; otherwise PassiveSummaryTree, keyed by the current
				// SubIndex. A missing key leaves summary null, which skips the summary section,
				// and tag conversion runs only on a non-empty value.
				string summary = string.Empty;
				if(passive && questItem.RunTask.TaskFlyweight.NextTask != null){
					desc.ActiveSummaryTree.TryGetValue((ushort)questItem.RunTask.TaskFlyweight.NextTask.SubIndex, out summary);
					if(!string.IsNullOrEmpty(summary)){
						summary = NTag.Static.Instance.ConvertWithoutPassiveMemo(questItem.RunTask.TaskFlyweight.NextTask, summary);
					}
				}
				else{
					desc.PassiveSummaryTree.TryGetValue((ushort)questItem.RunTask.TaskFlyweight.SubIndex, out summary);
					if(!string.IsNullOrEmpty(summary)){
						summary = NTag.Static.Instance.ConvertWithoutPassiveMemo(questItem.RunTask.TaskFlyweight, summary);
					}
				}
				
				if(!string.IsNullOrEmpty(summary)){
					QuestInfoItem newLine = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					newLine.SetType(QuestInfoItem.EType.NewLine);
					
					QuestInfoItem summaryLabel = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					summaryLabel.SetType(QuestInfoItem.EType.SummaryLabelSet);
					QuestInfoItem dotLine = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					dotLine.SetType(QuestInfoItem.EType.DotLine);
					QuestInfoItem value = control.InfoList.Add(new UIBase.NComponent.NList.ListItem()) as QuestInfoItem;
					value.QuestValueText.SetText(summary, true);
					value.SetType(QuestInfoItem.EType.QuestValue);
				}
				
				// Each list item takes its size from its QuestInfoItem after SetType has run, and
				// only then is InfoList sorted, so the list works with the sizes of the rows as
				// finally typed.
				foreach(UIBase.NComponent.NList.ListItem listItem in control.InfoList.ListItem){
					QuestInfoItem questInfo = listItem.Item as QuestInfoItem;
					listItem.Size = questInfo.Size;
				}
				control.InfoList.Sort();
			}
		}

		/// <summary>
		/// Attaches a clone of the user's character to NpcAttachPoint, or reuses an existing clone,
		/// scaled to the given creature. Returns true when the creature has no child named "HC",
		/// leaving the new clone unscaled with all its parts kept. Returns false on the reuse path
		/// and after a full setup.
		/// </summary>
		public static bool AddCharacterHead(NGameObject.NObject.Creature creature)//UI에 캐릭터 HC(Head Center) messageTargetLayer 로 붙이기 기능.
		{
			NGameObject.NControl.QuestMenu control = Static.Instance.Field.QuestMenu.Control;
			NGameObject.NObject.Field field = Static.Instance.Field;

			// An existing clone is only shown again and moved back to the attach point's origin;
			// the scale and cleared parts from its first setup stay as they were.
			if(control.PlayerCloneOnNPCCreature != null){
				control.PlayerCloneOnNPCCreature.GameObject.SetActive(true);
				control.PlayerCloneOnNPCCreature.GameObject.transform.parent = control.NpcAttachPoint.transform;
				control.PlayerCloneOnNPCCreature.GameObject.transform.localPosition = Vector3.zero;
			}
			else {
				control.PlayerCloneOnNPCCreature = Common.AttachUserOnUI(Logic.Static.Entity.User, false, control.NpcAttachPoint, control.NpcAttachPoint);

				Transform[] transforms = creature.GameObject.GetComponentsInChildren<Transform>();
				GameObject hC = null;
				// All children are scanned, and a later "HC" overwrites an earlier one, so the
				// last match in GetComponentsInChildren order is used.
				foreach(Transform s in transforms){
					if(s.gameObject.name.Equals("HC")){
						hC = s.gameObject;
					}
				}
					
				Vector3 local = Vector3.zero;

				if(hC ==null){
					return true;
				}
				local = hC.transform.localPosition;
				// The clone copies the creature's x and y scale, with z fixed at 1.
				control.PlayerCloneOnNPCCreature.GameObject.transform.localScale = new Vector3(creature.GameObject.transform.localScale.x, creature.GameObject.transform.localScale.y , 1);
				
				// Resources are cleared on the clone for every CharacterSetting node except those
				// whose Parent is Head.
				foreach(KeyValuePair<string, ClientLogic.NXml.NCharacter.CharacterSetting.Node> pair in ClientLogic.NXml.XmlData.CharacterSetting.NodeTree){
					if(pair.Value.Parent == ClientLogic.NXml.XmlData.CharacterSetting.Head){
						continue;
					}
					
					control.PlayerCloneOnNPCCreature.ClearResource(pair.Value);
				}
				
				// GetComponentsInChildren with true includes inactive children, so every
				// RenderQueueObserver under the clone is pointed at the attach point's UIWidget.
				UIBase.NUtility.RenderQueueObserver[] renderQueueObserver = control.PlayerCloneOnNPCCreature.GameObject.GetComponentsInChildren<UIBase.NUtility.RenderQueueObserver>(true);
				foreach(UIBase.NUtility.RenderQueueObserver renderQueue in renderQueueObserver){
					UIWidget w = control.NpcAttachPoint.GetComponent<UIWidget>();
					renderQueue.Observe(w, 2);
				}
			}
			
			return false;
		}		
	}
}
