/*
 * A tutorial step that is active in either of two worlds once step 2 of TutorialCygnus07 is
 * complete. Two seconds after entry, SelfTalk opens the dialog and sets pendingEffect. When the
 * task passes, OnUpdate starts EquipEffect once. EquipEffect waits for the level-up effects to
 * end, with each wait capped at five seconds, and then clears pendingEffect. IsComplete stays
 * false while pendingEffect is set or a reward popup is open. After that it finishes when this
 * task or finishTask passes.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap03 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	public class N01_SkipReward : State {

		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight finishTask;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight skipWorld;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;

		/// <summary>
		/// triggerEffect makes EquipEffect start only once. pendingEffect keeps IsComplete at false
		/// from the self-talk until EquipEffect finishes.
		/// </summary>
		private bool triggerEffect;
		private bool pendingEffect;

		public N01_SkipReward()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus07", 2);
			if (this.task == null) {
				return false;
			}

			this.finishTask = Common.FindTask("TutorialCygnus08", 1);
			if (this.finishTask == null) {
				return false;
			}

			this.world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (this.world == null) {
				return false;
			}

			this.skipWorld = Common.FindWorld("Empressroad_31Forestofbeginning_0");
			if(null == this.skipWorld) {
				return false;
			}

			// Build fails if either tutorial potion item code is not found.
			this.potionHP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
			if(null == this.potionHP) {
				return false;
			}

			this.potionMP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
			if(null == this.potionMP) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			bool worldMatch = Common.CheckWorld(this.world);
			bool skipWorldMatch = Common.CheckWorld(this.skipWorld);

			// The step can run in either world. It is inactive only when the player is in neither
			// of them.
			if(false == worldMatch && false == skipWorldMatch) {
				return false;
			}

			if(false == Common.CheckQuestComplete(this.task)) {
				return false;
			}

			return true;
		}

		public override bool IsComplete()
		{
			if(false == Common.CheckRaceType(Common.Cygnus))
			{
				return true;
			}

			if (true == this.pendingEffect) {
				return false;
			}

			if (true == Common.CheckActiveQuestRewardPopup()) {
				return false;
			}

			if(true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			// Passing finishTask, step 1 of TutorialCygnus08, also ends this step.
			if(true == Common.CheckQuestPass(this.finishTask)) {
				return true;
			}

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.LockInput();
			Common.HideAllWarp();

			Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.DeleteAllEffect();
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideAllQuestIcon();
			Common.HideQuestDialogCloseButton();

			if(false == this.triggerEffect && true == Common.CheckQuestPass(this.task)) {
				this.triggerEffect = true;
				Common.StartCoroutine(this.EquipEffect());
			}
		}

		/// <summary>
		/// Empty override, so this step takes no action when a completion page is selected.
		/// </summary>
		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{	
		}
		
		private IEnumerator SelfTalk()
		{
			yield return new WaitForSeconds(2f);

			Common.TalkSelf(true);

			// Set after TalkSelf(true). From here on, IsComplete returns false until EquipEffect
			// clears the flag.
			this.pendingEffect = true;
		}

		private IEnumerator EquipEffect()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			yield return new WaitForSeconds(1f);

			float accum = 0;
			float accumLimit = 5;

			// With no level-up object, all waits are skipped and pendingEffect is cleared right
			// after the one-second delay.
			if(null != scene.PC.LevelUp) {
				// !!! 스킬오픈 이펙트가 올라올때 까지 기다린다.	
				while(false == scene.PC.LevelUp.Completed) {
					yield return null;
				}

				NGameObject.NObject.NField.NHud.LevelUp levelup = scene.PC.LevelUp.Value.GetComponentInChildren<NGameObject.NObject.NField.NHud.LevelUp>();
				if(null != levelup)
				{	
					// Each of the four waits below ends early once accum goes past accumLimit, and
					// accum is reset to 0 before each wait. At 60 frames per second that is a
					// little over 300 frames per wait.
					while(true)
					{
						if(null == levelup.LevelUpEffectObject) {
							break;
						}

						if(false == levelup.LevelUpEffectObject.activeSelf) {
							break;
						}

						accum += Time.deltaTime;

						if(accumLimit < accum) {
							break;
						}

						yield return null;
					}

					accum = 0;
					while(true) {
						if(null == levelup.OpenSkillEffectObject) {
							break;
						}

						if(false == levelup.OpenSkillEffectObject.activeSelf) {
							break;
						}

						accum += Time.deltaTime;

						if(accumLimit < accum) {
							break;
						}

						yield return null;
					}

					accum = 0;
					// Waits for the static open-skill icon list to empty, and then for the notify
					// HUD count to reach 0.
					while(0 < NGameObject.NObject.NField.NHud.LevelUp.OpenSkillIconList.Count)
					{
						accum += Time.deltaTime;

						if(accumLimit < accum) {
							break;
						}

						yield return null;
					}

					accum = 0;
					while(0 < scene.NotifyHudManager.GetCount()) {
						accum += Time.deltaTime;

						if(accumLimit < accum) {
							break;
						}

						yield return null;
					}
				}
			}

			this.pendingEffect = false;
		}
	}

}//namespace
