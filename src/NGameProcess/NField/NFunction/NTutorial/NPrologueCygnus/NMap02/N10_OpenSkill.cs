/*
 * Guides the player from the main menu button to the menu's Skill entry, then through leveling the
 * first skill, registering it into slot 1 and closing the skill popup. OnUpdate works as a chain
 * of boolean stage flags checked in order. Each frame it returns after the first stage that is not
 * yet done, so at most one stage moves forward per frame. Each stage moves the tutorial focus
 * (CaptureFocus2 and ReleaseFocus2) to the next button and shows a matching notice text.
 * IsComplete waits for the next task to be complete and for the skill popup to be closed.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02 {

	using NGameObject.NObject;
	using NGameObject.NControl.NSkillPopup;
	using UnityEngine;

	public class N10_OpenSkill : State {

		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		/// <summary>
		/// Stage flags for OnUpdate. Each flag it checks is set once its stage is done. triggerMenu
		/// is the only one cleared again, when the menu closes without the skill popup opening.
		/// </summary>
		private bool triggerMenu;
		private bool triggerSkillMenu;
		private bool triggerSelectSkill;
		private bool triggerSelectLevelup;
		private bool triggerSelectRegist;
		private bool triggerSelectSlot;
		private bool triggerMenuClose;

		public N10_OpenSkill()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus06", 1);
			if (this.task == null) {
				return false;
			}

			this.world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (this.world == null) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			if(false == Common.CheckWorld(this.world)) {
				return false;
			}

			if (false == Common.CheckQuestProcess(this.task)) {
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

			if (true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			// Even after the next task is complete, the step keeps running until SkillMenu is
			// null, which means the popup has been closed.
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			if(true == Common.CheckQuestComplete(this.task.NextTask)) {
				return (null != scene.SkillMenu) ? false : true;
			}

			return false;
		}

		public override void OnEntry()
		{
			//-----------------------------------------------------------------
			// Input제어.
			//-----------------------------------------------------------------
			Common.LockInput();

			//-----------------------------------------------------------------
			// Mainui 상태창 포함된 표시.
			//-----------------------------------------------------------------
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIAttack();
			Common.ShowMainUISkill();
			Common.ShowMainUIPotion();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIMenuSkill();

			//-----------------------------------------------------------------
			// Effect활성화.
			//-----------------------------------------------------------------
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			// Focus starts on the main-interface menu button. The menu's Skill entry is released
			// so that it is not focused yet.
			Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton, false, false);

			UIBase.NComponent.CUIButton button = scene.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
			Common.ReleaseFocus2(button);

			//-----------------------------------------------------------------
			// 방향을 잡아준다.
			//-----------------------------------------------------------------
			Common.NotifySimpleText("UITutorialUI_PressMenu");
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			// Releases every focus and clears the notice, so no guidance is left on screen after
			// the step.
			Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			if(null == scene) {
				return;
			}

			// Stage 1 waits for the menu panel to become active. It then raises that panel and
			// moves the focus from the menu button to the Skill entry.
			if(false == this.triggerMenu) {
				if(scene.Menu.Control.gameObject.activeInHierarchy)
				{
					UIBase.NComponent.CUIButton button = scene.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
					Common.RaiseTutorialPanel(scene.Menu.Control.gameObject);
					Common.CaptureFocus2(button, false, false);
					Common.ReleaseFocus2(scene.MainInterface.Control.MenuContainer.MenuButton);
					Common.NotifySimpleText("UITutorialUI_PressSkill");

					this.triggerMenu = true;
				}
				return;
			}

			// Stage 2: if the menu closes and no skill popup exists, the focus goes back to the
			// menu button and triggerMenu is cleared, so stage 1 runs again.
			if(false == this.triggerSkillMenu) {
				if(false == scene.Menu.Control.gameObject.activeInHierarchy) {
					UIBase.NComponent.CUIButton button = scene.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
					Common.ReleaseFocus2(button);
					if(null == scene.SkillMenu) {
						Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton, false, false);
						Common.NotifySimpleText("UITutorialUI_PressMenu");
						this.triggerMenu = false;
						return;
					}
				}

				if(null != scene.SkillMenu && null != scene.SkillMenu.Control) {
					Common.RaiseTutorialPanel(scene.SkillMenu.Control.gameObject);

					Common.ReleaseAllFocus2(true);
					NGameObject.NControl.NSkill.SkillIcon icon = Skill.GetFirstIcon();
					// A first icon whose level text is "1" still needs a level-up. Otherwise,
					// including when there is no icon, the skill and level-up stages are marked
					// done and the focus goes straight to registration.
					if(null != icon && "1" == icon.lbLevel.text) {
						Common.CaptureFocus2(icon.Btn, true, false);
						Common.NotifySimpleText("UITutorialUI_SkillLevelup");
					}
					else {
						this.triggerSelectSkill = true;
						this.triggerSelectLevelup = true;

						// Registration always targets RegistSlots index 1.
						RegistSlot slot = scene.SkillMenu.Control.RegistSlots[1];
						Common.CaptureFocus2(slot.BtnRegist, true, false);
						Common.NotifySimpleText("UITutorialUI_SkillRegist");
					}
					this.triggerSkillMenu = true;
				}
				return;
			}

			// Stage 3: when the focused icon is pressed, the focus moves to the level-up button.
			// Temp is set to the pressed button before its handler's OnUp is called directly, and
			// the next two stages use the same pattern.
			if(false == this.triggerSelectSkill) {
				NGameObject.NControl.NSkill.SkillIcon icon = Skill.GetFirstIcon();
				if(true == Common.IsFocusPressed(icon.Btn)) {
					this.triggerSelectSkill = true;

					Common.ReleaseAllFocus2(true);
					Common.CaptureFocus2(scene.SkillMenu.Control.BtnLevelUp, true, false);
					UIBase.NComponent.Static.Instance.Temp = icon.Btn;
					icon.Btn.Handler.OnUp();
					Common.NotifySimpleText("UITutorialUI_SkillLevelup");
				}
				return;
			}

			// Stage 4: pressing level-up moves the focus to the register button of slot 1.
			if(false == this.triggerSelectLevelup) {
				if(true == Common.IsFocusPressed(scene.SkillMenu.Control.BtnLevelUp)) {
					this.triggerSelectLevelup = true;

					Common.ReleaseAllFocus2(true);
					RegistSlot slot = scene.SkillMenu.Control.RegistSlots[1];
					Common.CaptureFocus2(slot.BtnRegist, true, false);
					UIBase.NComponent.Static.Instance.Temp = scene.SkillMenu.Control.BtnLevelUp;
					scene.SkillMenu.Control.BtnLevelUp.Handler.OnUp();
					Common.NotifySimpleText("UITutorialUI_SkillRegist");
				}
				return;
			}

			// Stage 5: pressing register moves the focus to the popup's close button.
			if(false == this.triggerSelectSlot) {
				NGameObject.NControl.NSkillPopup.RegistSlot slot = scene.SkillMenu.Control.RegistSlots[1];
				if(true == Common.IsFocusPressed(slot.BtnRegist)) {
					this.triggerSelectSlot = true;

					Common.ReleaseAllFocus2(true);
					Common.CaptureFocus2(scene.SkillMenu.Control.BtnClose, true, false);
					UIBase.NComponent.Static.Instance.Temp = slot.BtnRegist;
					slot.BtnRegist.Handler.OnUp();
					Common.NotifySimpleText("UITutorialUI_CloseSkill");
				}
				return;
			}
			// Stage 6: once the popup is gone, the background blocker is disabled, all focus is
			// released and QA_Tutorial is sent for the task with 0.
			if(false == this.triggerMenuClose) {
				if(null == scene.SkillMenu) {
					this.triggerMenuClose = true;

					UIBase.InputBlocker.Instance.DisableBackground();
					Common.ReleaseAllFocus2(false);
					Common.QA_Tutorial(this.task, 0);
				}
				return;
			}
		}

	}

}//namespace
