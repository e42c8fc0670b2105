/*
 * A tutorial step that is active in either of two worlds while step 1 of TutorialCygnus08 has
 * started. On entry it sets pending and runs SelfTalk, which shows the letterbox after one second
 * and the dialog one second after that. When the task passes, OnUpdate starts HideLetterBox once.
 * That routine plays the tag-out effects, equips items, fills empty quick slots, shows the clear
 * notice and disables the letterbox, and then clears pending. IsComplete cannot succeed for a
 * Cygnus character until pending is cleared. OnExit unlocks input and refreshes the quest icons
 * and alarm.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap03 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	public class N02_Self : State {

		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight skipTask;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight skipWorld;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;

		/// <summary>
		/// pending is set in OnEntry and cleared only at the end of HideLetterBox. trigger keeps
		/// HideLetterBox to a single start.
		/// </summary>
		private bool pending;
		private bool trigger;

		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

		public N02_Self()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus08", 1);
			if (this.task == null) {
				return false;
			}

			this.skipTask = Common.FindTask("TutorialCygnus07", 1);
			if (this.skipTask == null) {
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

			this.potionHP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
			if(null == this.potionHP) {
				return false;
			}

			this.potionMP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
			if(null == this.potionMP) {
				return false;
			}

			// Build also requires skipTask, the skip world, both potions and this place to
			// resolve.
			this.place = Common.FindPlace("Empressroad_03Ereb_0_Start1");
			if(null == this.place) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			bool worldMatch = Common.CheckWorld(this.world);
			bool skipWorldMatch = Common.CheckWorld(this.skipWorld);

			if(false == worldMatch && false == skipWorldMatch) {
				return false;
			}

			if(false == Common.CheckQuestStart(this.task)) {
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

			if (true == this.pending) {
				return false;
			}

			if(true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.HideAllWarp();
			Common.LockInput();

			this.pending = true;
			Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.RefreshAllQuestIcon();
			Common.SetActiveQuestAlarm();

			Common.DeleteAllEffect();
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideAllQuestIcon();
			Common.HideQuestDialogCloseButton();

			if(false == this.trigger && true == Common.CheckQuestPass(this.task)) {
				this.trigger = true;
				Common.StartCoroutine(this.HideLetterBox());
			}
		}

		/// <summary>
		/// Empty override, so accepting a page takes no action in this step.
		/// </summary>
		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		private IEnumerator SelfTalk()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			yield return new WaitForSeconds(1f);
			Common.ShowLetterBox();
			yield return new WaitForSeconds(1f);
			Common.TalkSelf(true);

		}

		private IEnumerator HideLetterBox()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			Common.HideLetterBox();

			yield return new WaitForSeconds(1f);

			int x = (int)scene.PC.transform.position.x;
			// The cast truncates before 40 is added. For example, a position of (12.7, 5.2) gives
			// x 12 and y 45, and both effects are placed there.
			int y = (int)scene.PC.transform.position.y + 40;
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", x, y, -1, NGameObject.NObject.NField.Layer.PC);
			Common.PlaySound("Sound/UI/Eff_T_RopeStart");

			Common.EquipWearableItems();
			
			// Quick-slot requests are sent only when a channel entity exists.
			if(null != Logic.Static.Entity.Channel) {
				// 장착관련
				if(false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0)) {
					// Item slot 0 gets the HP potion and item slot 1 the MP potion, each only if
					// that key is not already in the item tree.
					Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, this.potionHP.Index);
				}

				if(false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1)) {
					Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, this.potionMP.Index);
				}

				// If no skill is on a quick slot, the first deck skill in enumeration order whose
				// Active is not Null goes to skill slot 1, and the loop stops. If no skill
				// qualifies, nothing is sent.
				if(0 == Logic.Static.Entity.User.QuickSlot.SkillTree.Count) {
					foreach(global::System.Collections.Generic.KeyValuePair<uint, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> skillPair in Logic.Static.Entity.User.SkillDeck.SkillTree) {
						if(true == skillPair.Value.Active.Null) {
							continue;
						}

						Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send(1, skillPair.Value.Index);
						break;
					}
				}
			}
			
			yield return new WaitForSeconds(0.5f);

			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", x, y, -1, NGameObject.NObject.NField.Layer.PC);
			Common.PlaySound("Sound/UI/Eff_T_RopeShine");

			yield return new WaitForSeconds(1f);

			// From the pass to this point the routine has waited 2.5 seconds. The 2 seconds below
			// bring the total to 4.5 seconds before pending is cleared.
			Common.ShowClear();

			yield return new WaitForSeconds(2f);

			Common.DisableLetterBox();

			this.pending = false;
		}
	}
}//namespace
