/*
 * Tutorial steps for one map of a prologue, each a State subclass driven through Build, IsActive,
 * IsComplete and the OnEntry, OnUpdate and OnExit hooks. Build resolves a quest task by code and
 * index, plus worlds, items or a place, and returns false as soon as any lookup yields null.
 * IsActive gates a step on Common.CheckWorld for its world together with either CheckQuestStart or
 * CheckQuestComplete on its task. IsComplete ends the step when the Aran race check fails, when
 * the task is passed, or when a follow-on condition holds. OnEntry sets up the UI and input and
 * may start a coroutine, OnUpdate reapplies the same UI suppression each update, and steps hand
 * progress back through Common.CQ_Self with their task.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap02
{
	/// <summary>
	/// Step that places the HP and MP potions in the quick slot, plays a short highlight on them
	/// and reports its task at once; it stays incomplete until that highlight coroutine has
	/// finished.
	/// </summary>
	internal class N05_EquipPotion : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		/// <summary>
		/// Task 2 of quest code TutorialAran04; its NextTask drives IsComplete.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		/// <summary>
		/// Item row for the HP potion, whose Index is sent as the contents of quick slot 0.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hpPotion;

		/// <summary>
		/// Item row for the MP potion, sent as the contents of quick slot 1.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight mpPotion;

		private bool triggerOpen;

		private bool triggerClose;

		/// <summary>
		/// True from OnEntry until PotionEffect ends; while it is true, IsComplete stays false even
		/// if the quest has already moved on.
		/// </summary>
		private bool effectPending;

		public N05_EquipPotion()
		{
		}

		/// <summary>
		/// Resolves task, world and both potion rows in that order, so a null at any step returns
		/// false and leaves the later fields unset.
		/// </summary>
		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran04", 2);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.world = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				if (this.world == null)
				{
					result = false;
				}
				else
				{
					global::Logic.NTable.IItemBinaryContainer binaryContainer = global::Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer;
					// Items are looked up by code string in the shared item binary container
					// instead of through Common.
					this.hpPotion = binaryContainer.SearchCode("Tutorial_Potion");
					if (this.hpPotion == null)
					{
						result = false;
					}
					else
					{
						global::Logic.NTable.IItemBinaryContainer binaryContainer2 = global::Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer;
						this.mpPotion = binaryContainer2.SearchCode("Tutorial_ManaPotion");
						result = (this.mpPotion != null);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Active only in the resolved world and once CheckQuestComplete passes for this task.
		/// </summary>
		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.world))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// The race check comes first, so a non-Aran character completes immediately; the pending
		/// effect then blocks completion ahead of the quest checks.
		/// </summary>
		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (this.effectPending)
			{
				result = false;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else
			{
				// Falls back to whether the next task is complete, so the step ends when the quest
				// has advanced even without CheckQuestPass on this task.
				result = global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask);
			}
			return result;
		}

		/// <summary>
		/// Input is locked and the main UI is cut down to status, jump, bag menu and potion buttons
		/// before the quick slots are filled and the effect starts.
		/// </summary>
		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIStatus();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIJump();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIMenuBag();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIPotion();
			// A slot is filled only when the user's quick slot tree has no key 0 and a channel
			// exists, so an existing slot 0 entry is left alone and nothing is sent without a
			// channel.
			if (!global::Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && global::Logic.Static.Entity.Channel != null)
			{
				global::Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, this.hpPotion.Index);
			}
			// Same rule for slot 1 with the MP potion.
			if (!global::Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1) && global::Logic.Static.Entity.Channel != null)
			{
				global::Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, this.mpPotion.Index);
			}
			// Set before the coroutine starts so that IsComplete cannot return true during the gap
			// before the effect runs.
			this.effectPending = true;
			global::NGameProcess.NField.NFunction.NTutorial.Common.StartCoroutine(this.PotionEffect());
			// The task is reported right after the effect starts, so progression does not wait for
			// the player to touch the potions.
			global::NGameProcess.NField.NFunction.NTutorial.Common.CQ_Self(this.task);
		}

		/// <summary>
		/// Undoes the OnEntry input lock and clears any tutorial focus and notification.
		/// </summary>
		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.UnlockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ClearNotify();
		}

		/// <summary>
		/// Called every update, so the faked level of 250 and the hidden HP, MP, EXP, combat, quest
		/// icon, vertical menu and warp elements are reasserted each update rather than set once.
		/// </summary>
		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUIMenuVertical();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// Turns on the HP and MP potion highlight objects, waits 2.1 seconds, turns them off and
		/// clears effectPending, which is what lets IsComplete return true.
		/// </summary>
		private global::System.Collections.IEnumerator PotionEffect()
		{
			// The field scene is read once, and the same instance is used to turn the highlights
			// off after the wait.
			global::NGameObject.NObject.Field scene = global::NGameObject.NObject.Static.Instance.Field;
			scene.TutorialUI.Control.HPPotionEffect.SetActive(true);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(true);
			yield return new global::UnityEngine.WaitForSeconds(2.1f);
			scene.TutorialUI.Control.HPPotionEffect.SetActive(false);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(false);
			this.effectPending = false;
			yield break;
		}
	}

	/// <summary>
	/// Step that shows a self-talk line while input is locked and the main UI is reduced to status,
	/// controller and jump.
	/// </summary>
	internal class N06_Self : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		public N06_Self()
		{
		}

		public override bool Build()
		{
			// Task 3 of TutorialAran04; active only once that task is complete.
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran04", 3);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.world = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				result = (this.world != null);
			}
			return result;
		}

		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.world))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Ends on a non-Aran race, a passed task, or a completed next task; unlike the potion step
		/// there is no local flag delaying it.
		/// </summary>
		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else
			{
				result = global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask);
			}
			return result;
		}

		/// <summary>
		/// The system message is hidden before the UI is rebuilt, and ShowSystemMessage in OnExit
		/// restores it.
		/// </summary>
		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIStatus();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIController();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIJump();
			global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
			// The talk runs through a coroutine started after input is locked.
			global::NGameProcess.NField.NFunction.NTutorial.Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.UnlockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowSystemMessage();
		}

		/// <summary>
		/// Also hides the quest dialog close button and the system message each update, so the talk
		/// dialog cannot be dismissed that way and no system message appears over it.
		/// </summary>
		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideQuestDialogCloseButton();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// Has no wait before TalkSelf, so the talk begins on the coroutine's first step and the
		/// coroutine then ends.
		/// </summary>
		private global::System.Collections.IEnumerator SelfTalk()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.TalkSelf(false);
			yield break;
		}
	}

	/// <summary>
	/// Self-talk step for task 1 of TutorialAran05; it hides the main UI without re-showing any
	/// part of it.
	/// </summary>
	internal class N07_Self : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		public N07_Self()
		{
		}

		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran05", 1);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.world = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				result = (this.world != null);
			}
			return result;
		}

		/// <summary>
		/// Uses CheckQuestStart rather than CheckQuestComplete, so this step is active while its
		/// task is in progress.
		/// </summary>
		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.world))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestStart(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else
			{
				result = global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask);
			}
			return result;
		}

		/// <summary>
		/// Unlike the previous self-talk step, no status, controller or jump element is shown again
		/// after HideMainUI.
		/// </summary>
		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.UnlockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideQuestDialogCloseButton();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// TalkSelf runs on the first step of the coroutine, with no delay.
		/// </summary>
		private global::System.Collections.IEnumerator SelfTalk()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.TalkSelf(false);
			yield break;
		}
	}

	/// <summary>
	/// Step for task 2 of TutorialAran05 that loads a skill UI, shows it for 3 seconds, unloads it
	/// and then starts a self-talk.
	/// </summary>
	internal class N08_Self : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Handle returned by the loader; it is set in OnEntry, used by LoadCompleteSkillUI and
		/// SelfTalk, and set to null once unloaded.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.AranTutorialSkill aranTutorialSkill;

		public N08_Self()
		{
		}

		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran05", 2);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.world = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				result = (this.world != null);
			}
			return result;
		}

		/// <summary>
		/// Active in the map once task 2 of TutorialAran05 is complete.
		/// </summary>
		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.world))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else
			{
				result = global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask);
			}
			return result;
		}

		/// <summary>
		/// Input is locked first; the skill UI load is asynchronous through a LoadSuccess callback,
		/// and the talk coroutine starts only from that callback.
		/// </summary>
		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
			// The returned instance is kept in the field, and the callback reads that field rather
			// than its own parameter.
			this.aranTutorialSkill = global::NGameProcess.NField.NFunction.NResource.NUI.Loader<global::NGameObject.NObject.NField.NControl.AranTutorialSkill>.Load(new global::NGameProcess.NField.NFunction.NResource.NUI.Loader<global::NGameObject.NObject.NField.NControl.AranTutorialSkill>.LoadSuccess(this.LoadCompleteSkillUI));
		}

		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.UnlockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideQuestDialogCloseButton();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// Timeline after the UI is enabled: 3 seconds of display, then disable and unload, then
		/// 0.5 seconds more before TalkSelf, so the talk begins 3.5 seconds after loading finished.
		/// </summary>
		private global::System.Collections.IEnumerator SelfTalk()
		{
			yield return new global::UnityEngine.WaitForSeconds(3f);
			// The control is disabled before Unload is called, and the field is nulled so the
			// unloaded instance is not reached again.
			this.aranTutorialSkill.Control.Disable();
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<global::NGameObject.NObject.NField.NControl.AranTutorialSkill>.Unload(this.aranTutorialSkill);
			this.aranTutorialSkill = null;
			yield return new global::UnityEngine.WaitForSeconds(0.5f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.TalkSelf(false);
			yield break;
		}

		/// <summary>
		/// Load callback: enables the loaded skill control and starts the timed sequence in
		/// SelfTalk.
		/// </summary>
		private void LoadCompleteSkillUI(global::NGameObject.NObject.NField.NControl.AranTutorialSkill objectControl)
		{
			this.aranTutorialSkill.Control.Enable(true);
			global::NGameProcess.NField.NFunction.NTutorial.Common.StartCoroutine(this.SelfTalk());
		}
	}

	/// <summary>
	/// Guided skill tutorial for task 3 of TutorialAran05: the player is walked through opening the
	/// menu, opening the skill window, selecting and levelling the first skill, registering it to
	/// slot 1 and closing the window, and only then is the task reported.
	/// </summary>
	internal class N09_OpenSkill : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		/// <summary>
		/// The seven trigger flags are stages checked in order by OnUpdate; each update handles
		/// only the first stage whose flag is still false and then returns.
		/// </summary>
		private bool triggerMenu;

		private bool triggerSkillMenu;

		private bool triggerSelectSkill;

		private bool triggerSelectLevelup;

		private bool triggerSelectRegist;

		private bool triggerSelectSlot;

		private bool triggerMenuClose;

		public N09_OpenSkill()
		{
		}

		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran05", 3);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.world = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				result = (this.world != null);
			}
			return result;
		}

		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.world))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Requires both a completed next task and a closed skill window (SkillMenu null), so the
		/// step cannot end while that window is still open.
		/// </summary>
		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else
			{
				global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
				if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask))
				{
					result = (field.SkillMenu == null);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Besides the reduced main UI, the skill and menu buttons are shown, focus is captured on
		/// the main menu button and released from the Skill entry of the menu, and the first hint
		/// tells the player to press the menu.
		/// </summary>
		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIStatus();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIJump();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIAttack();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUISkill();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIPotion();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIMenuBag();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIMenuSkill();
			global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton, false, false);
			global::UIBase.NComponent.CUIButton cuibutton = field.Menu.Control.Tree[global::NGameObject.NControl.Menu.EType.Skill].Button;
			global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseFocus2(cuibutton);
			global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_PressMenu");
		}

		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.UnlockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ClearNotify();
		}

		/// <summary>
		/// After the per-update UI suppression, a staged sequence runs, and it returns early when
		/// there is no field scene.
		/// </summary>
		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUIMenuVertical();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
			global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			if (field == null)
			{
				return;
			}
			// Stage 1 waits for the menu to become active in the hierarchy, then raises it above
			// the tutorial panel and moves focus from the menu button to its Skill entry.
			if (!this.triggerMenu)
			{
				if (field.Menu.Control.gameObject.activeInHierarchy)
				{
					global::UIBase.NComponent.CUIButton cuibutton = field.Menu.Control.Tree[global::NGameObject.NControl.Menu.EType.Skill].Button;
					global::NGameProcess.NField.NFunction.NTutorial.Common.RaiseTutorialPanel(field.Menu.Control.gameObject);
					global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(cuibutton, false, false);
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
					global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_PressSkill");
					this.triggerMenu = true;
				}
				return;
			}
			// Stage 2 waits for the skill window. If the menu has closed and no skill window
			// exists, focus returns to the menu button and triggerMenu is cleared, so the sequence
			// restarts at stage 1.
			if (!this.triggerSkillMenu)
			{
				if (!field.Menu.Control.gameObject.activeInHierarchy)
				{
					global::UIBase.NComponent.CUIButton cuibutton2 = field.Menu.Control.Tree[global::NGameObject.NControl.Menu.EType.Skill].Button;
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseFocus2(cuibutton2);
					if (field.SkillMenu == null)
					{
						global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton, false, false);
						global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_PressMenu");
						this.triggerMenu = false;
						return;
					}
				}
				// Checked on every update in this stage, including while the menu is still open,
				// until both the SkillMenu wrapper and its Control exist.
				if (field.SkillMenu != null && null != field.SkillMenu.Control)
				{
					global::NGameProcess.NField.NFunction.NTutorial.Common.RaiseTutorialPanel(field.SkillMenu.Control.gameObject);
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(true);
					global::NGameObject.NControl.NSkill.SkillIcon firstIcon = Skill.GetFirstIcon();
					// When the first icon's level label reads exactly "1", the player is guided to
					// press that icon; any other label, or no first icon, skips the select and
					// level-up stages and goes straight to registering slot 1.
					if (null != firstIcon && "1" == firstIcon.lbLevel.text)
					{
						global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(firstIcon.Btn, true, false);
						global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_SkillLevelup");
					}
					else
					{
						this.triggerSelectSkill = true;
						this.triggerSelectLevelup = true;
						// Index 1 of RegistSlots is the slot used both here and in the later
						// register stage, so these must stay the same.
						global::NGameObject.NControl.NSkillPopup.RegistSlot registSlot = field.SkillMenu.Control.RegistSlots[1];
						global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(registSlot.BtnRegist, true, false);
						global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_SkillRegist");
					}
					this.triggerSkillMenu = true;
				}
				return;
			}
			// Stage 3 waits until the focused first icon is pressed, then moves focus to the
			// level-up button.
			if (!this.triggerSelectSkill)
			{
				global::NGameObject.NControl.NSkill.SkillIcon firstIcon2 = Skill.GetFirstIcon();
				if (global::NGameProcess.NField.NFunction.NTutorial.Common.IsFocusPressed(firstIcon2.Btn))
				{
					this.triggerSelectSkill = true;
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(true);
					global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(field.SkillMenu.Control.BtnLevelUp, true, false);
					// Temp is set to the icon's button before its OnUp handler is called directly,
					// after focus has already moved to the level-up button.
					global::UIBase.NComponent.Static.Instance.Temp = firstIcon2.Btn;
					firstIcon2.Btn.Handler.OnUp();
					global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_SkillLevelup");
				}
				return;
			}
			// Stage 4 does the same for the level-up button and moves focus to the register button
			// of slot 1.
			if (!this.triggerSelectLevelup)
			{
				if (global::NGameProcess.NField.NFunction.NTutorial.Common.IsFocusPressed(field.SkillMenu.Control.BtnLevelUp))
				{
					this.triggerSelectLevelup = true;
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(true);
					global::NGameObject.NControl.NSkillPopup.RegistSlot registSlot2 = field.SkillMenu.Control.RegistSlots[1];
					global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(registSlot2.BtnRegist, true, false);
					global::UIBase.NComponent.Static.Instance.Temp = field.SkillMenu.Control.BtnLevelUp;
					field.SkillMenu.Control.BtnLevelUp.Handler.OnUp();
					global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_SkillRegist");
				}
				return;
			}
			// Stage 5 waits for the slot 1 register press, forwards OnUp the same way, and moves
			// focus to the skill window's close button.
			if (!this.triggerSelectSlot)
			{
				global::NGameObject.NControl.NSkillPopup.RegistSlot registSlot3 = field.SkillMenu.Control.RegistSlots[1];
				if (global::NGameProcess.NField.NFunction.NTutorial.Common.IsFocusPressed(registSlot3.BtnRegist))
				{
					this.triggerSelectSlot = true;
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(true);
					global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(field.SkillMenu.Control.BtnClose, true, false);
					global::UIBase.NComponent.Static.Instance.Temp = registSlot3.BtnRegist;
					registSlot3.BtnRegist.Handler.OnUp();
					global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_CloseSkill");
				}
				return;
			}
			// Final stage: once the skill window is gone, the input blocker background is
			// disabled, focus is released and the task is reported; the set flag stops CQ_Self
			// from being sent again on later updates.
			if (!this.triggerMenuClose)
			{
				if (field.SkillMenu == null)
				{
					this.triggerMenuClose = true;
					global::UIBase.InputBlocker.Instance.DisableBackground();
					global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(false);
					global::NGameProcess.NField.NFunction.NTutorial.Common.CQ_Self(this.task);
				}
				return;
			}
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}

	/// <summary>
	/// Self-talk step for task 1 of TutorialAran06, active while that task is in progress, with
	/// status, controller and jump shown.
	/// </summary>
	internal class N10_Self : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		public N10_Self()
		{
		}

		/// <summary>
		/// Same shape as the other self-talk steps: task first, then the world, and false if either
		/// is missing.
		/// </summary>
		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran06", 1);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.world = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				result = (this.world != null);
			}
			return result;
		}

		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.world))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestStart(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else
			{
				result = global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask);
			}
			return result;
		}

		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIStatus();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIController();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIJump();
			global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.UnlockInput();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideQuestDialogCloseButton();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// TalkSelf is called on the coroutine's first step.
		/// </summary>
		private global::System.Collections.IEnumerator SelfTalk()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.TalkSelf(false);
			yield break;
		}
	}

	/// <summary>
	/// Step for task 2 of TutorialAran06 that guides the player to a warp gate leaving the current
	/// map and reports the task once the player is no longer in that map.
	/// </summary>
	internal class N11_Warp : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		/// <summary>
		/// World the player must leave; it gates IsActive and, by its absence, completion.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;

		/// <summary>
		/// Resolved in Build only as a lookup that must succeed; the step's logic uses fromWorld.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;

		/// <summary>
		/// Also only required by Build; null fails the whole step.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

		private bool triggerHide;

		private bool triggerWarpNotify;

		public N11_Warp()
		{
		}

		/// <summary>
		/// Requires four lookups: the task, both worlds and the start place, returning false at the
		/// first null.
		/// </summary>
		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran06", 2);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.fromWorld = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_22ReadytoLeave1_0");
				if (this.fromWorld == null)
				{
					result = false;
				}
				else
				{
					this.toWorld = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_24DeadEndForest_0");
					if (this.toWorld == null)
					{
						result = false;
					}
					else
					{
						this.place = global::NGameProcess.NField.NFunction.NTutorial.Common.FindPlace("Rien_24DeadEndForest_0_Start1");
						result = (this.place != null);
					}
				}
			}
			return result;
		}

		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.fromWorld))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Completion needs both a passed task and the player being outside fromWorld; a passed
		/// task alone keeps the step running while the player is still in the old map.
		/// </summary>
		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task) && !global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.fromWorld))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Warps are shown here, unlike in earlier steps of this map, and six arrows are created
		/// with a first argument from 600 to 1600 in steps of 200 and the other two arguments fixed
		/// at 400 and 90.
		/// </summary>
		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIStatus();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIController();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIJump();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowAllWarp();
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(600f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(800f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(1000f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(1200f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(1400f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(1600f, 400f, 90f);
		}

		/// <summary>
		/// Removes effects, arrows, focus and notifications and restores the system message hidden
		/// during the step.
		/// </summary>
		public override void OnExit()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.DeleteAllEffect();
			global::NGameProcess.NField.NFunction.NTutorial.Common.DeleteAllArrow();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ReleaseAllFocus2(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ClearNotify();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideQuestDialogCloseButton();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			// Called every update with false, unlike the next map's quest step, which passes true.
			global::NGameProcess.NField.NFunction.NTutorial.Common.UpdateArrowVisible(false);
			global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			// When the player character has a warp gate reference, the use-warp hint is shown
			// once; once that reference is null again, the move-to-warp hint is shown once and the
			// flag resets, so each enter or leave shows a single notification.
			if (null != field.PC.warpgate)
			{
				if (!this.triggerWarpNotify)
				{
					this.triggerWarpNotify = true;
					global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_UseWarp");
				}
				// Inside the window where CheckPositionX passes for 358 but not for 380, focus
				// goes to the up button, the character is made to stand and input is locked,
				// leaving the up button as the way forward.
				if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckPositionX(358f) && !global::NGameProcess.NField.NFunction.NTutorial.Common.CheckPositionX(380f))
				{
					global::NGameProcess.NField.NFunction.NTutorial.Common.CaptureFocus2(field.MainInterface.Control.ControlContainer.UpButton, false, false);
					global::NGameProcess.NField.NFunction.NTutorial.Common.SetStand();
					global::NGameProcess.NField.NFunction.NTutorial.Common.LockInput();
				}
			}
			else if (this.triggerWarpNotify)
			{
				this.triggerWarpNotify = false;
				global::NGameProcess.NField.NFunction.NTutorial.Common.NotifySimpleText("UITutorialUI_MoveToWarp");
			}
			// Once the player is outside fromWorld, the task is reported on each update until
			// IsComplete ends the step.
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.fromWorld))
			{
				global::NGameProcess.NField.NFunction.NTutorial.Common.CQ_Self(this.task);
			}
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
