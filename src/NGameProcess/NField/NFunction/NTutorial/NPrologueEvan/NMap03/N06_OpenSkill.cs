/*
 * Walks an Evan character through opening the menu, opening the skill menu, levelling the first
 * skill, registering it in a slot and closing the skill menu, and then reports the task with
 * Common.CQ_Self. Build looks up the task, the world and two dummies once. IsActive gates the
 * state on that world and on the task being complete. OnEntry locks input and puts focus on the
 * main menu button. OnUpdate then runs a staged flow: each trigger flag opens the next stage, and
 * each stage returns early until its condition is met. OnExit unlocks input and drops all focus
 * and notices.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using NGameObject.NControl.NSkill;
using NGameObject.NControl.NSkillPopup;
using NGameObject.NObject;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N06_OpenSkill : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		/// <summary>
		/// Stage flags for OnUpdate, set in the order it checks them; a stage is reached only when
		/// every earlier flag is true, and triggerMenu is cleared again if the menu closes too
		/// early.
		/// </summary>
		private bool triggerMenu;
		private bool triggerSkillMenu;
		private bool triggerSelectSkill;
		private bool triggerSelectLevelup;
		private bool triggerSelectRegist;
		private bool triggerSelectSlot;
		private bool triggerMenuClose;
		
		/// <summary>
		/// These two dummies are hidden on every OnUpdate, so their agents stay out of view for the
		/// whole stage.
		/// </summary>
		private Dummy.BinaryFlyweight dummyEgg = null;
		private Dummy.BinaryFlyweight dummyMir = null;
		
		/// <summary>
		/// Any lookup that fails returns false at once, so the fields after it are left unset.
		/// </summary>
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialEvan08", 2);
			if (null == this.task)
			{
				return false;
			}
			
			this.world = Common.FindWorld("Farmstreet_23LostForest_0");
			if (null == this.world)
			{
				return false;
			}
			
			this.dummyEgg = Common.FindDummy("Tuto_DragonEgg_01");
			if (this.dummyEgg == null)
			{
				return false;
			}
			
			this.dummyMir = Common.FindDummy("Tuto_Mir_01");
			if (this.dummyMir == null)
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsActive()
		{
			if (false == Common.CheckWorld(this.world))
			{
				return false;
			}
			
			if (false == Common.CheckQuestComplete(this.task))
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Completes at once for a non-Evan race or a passed task. Otherwise it completes only when
		/// the next task is complete and field.SkillMenu is null, so an open skill menu keeps the
		/// state alive.
		/// </summary>
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			
			if (true == Common.CheckQuestPass(this.task))
			{
				return true;
			}
			
			var field = NGameObject.NObject.Static.Instance.Field;
			if (true == Common.CheckQuestComplete(this.task.NextTask))
			{
				if (null != field.SkillMenu)
				{
					return false;
				}
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Hides the whole main UI and then shows only the parts this step needs. Focus goes on the
		/// main menu button and is taken off the Skill entry in the menu, which matches the first
		/// stage of OnUpdate.
		/// </summary>
		public override void OnEntry()
		{
			Common.LockInput();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIAttack();
			Common.ShowMainUISkill();
			Common.ShowMainUIPotion();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIMenuSkill();
			
			var field = NGameObject.NObject.Static.Instance.Field;
			Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
			var skillMenuButton = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
			Common.ReleaseFocus2(skillMenuButton);
			Common.NotifySimpleText("UITutorialUI_PressMenu");
		}
		
		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ReleaseAllFocus2();
			Common.ClearNotify();
		}
		
		public override void OnUpdate()
		{
			// These hide calls come before the field null check, so they still run on frames when
			// there is no field.
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();
			Common.HideAgent(this.dummyMir);
			Common.HideAgent(this.dummyEgg);
			
			var field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
			{
				return;
			}
			
			// Stage one waits for the menu object to be active in the hierarchy, then hands it to
			// RaiseTutorialPanel and moves focus from the menu button to the Skill entry.
			if (false == this.triggerMenu)
			{
				if (true == field.Menu.Control.gameObject.activeInHierarchy)
				{
					var skillMenuButton = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
					
					Common.RaiseTutorialPanel(field.Menu.Control.gameObject);
					Common.CaptureFocus2(skillMenuButton);
					Common.ReleaseFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
					
					Common.NotifySimpleText("UITutorialUI_PressSkill");
					
					this.triggerMenu = true;
				}
				return;
			}
			
			if (false == this.triggerSkillMenu)
			{
				// If the menu was closed without opening the skill menu, the skill button focus is
				// dropped here and the menu stage starts over.
				if (false == field.Menu.Control.gameObject.activeInHierarchy)
				{
					var skillMenuButton = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
					Common.ReleaseFocus2(skillMenuButton);
					if (null == field.SkillMenu)
					{
						Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
						Common.NotifySimpleText("UITutorialUI_PressMenu");
						this.triggerMenu = false;
						return;
					}
				}
				// The path depends on the first skill icon. If its level label reads "1", the
				// player is led to select it. Otherwise, including when the icon is null, the
				// select and level-up flags are set together. For example, a label of "2" puts the
				// next frame straight into the slot stage.
				if (null != field.SkillMenu && null != field.SkillMenu.Control)
				{
					Common.RaiseTutorialPanel(field.SkillMenu.Control.gameObject);
					Common.ReleaseAllFocus2(true);
					
					var skill = Skill.GetFirstIcon();
					if (null != skill && "1" == skill.lbLevel.text)
					{
						Common.CaptureFocus2(skill.Btn, true);
						Common.NotifySimpleText("UITutorialUI_SkillLevelup");
					}
					else
					{
						this.triggerSelectSkill = true;
						this.triggerSelectLevelup = true;
						
						// 지금 Tutorial은 Index[1]의 슬롯만 쓰이고 있으니 일단 하드코딩
						var registSlot = field.SkillMenu.Control.RegistSlots[1];
						Common.CaptureFocus2(registSlot.BtnRegist, true);
						Common.NotifySimpleText("UITutorialUI_SkillRegist");
					}
					
					this.triggerSkillMenu = true;
				}
				return;
			}
			
			// Every press stage below has the same shape. When the focused button reports a press,
			// it advances its flag and moves focus on. It then stores the pressed button in
			// UIBase.NComponent.Static.Instance.Temp, calls that button's Handler.OnUp directly
			// and shows the next notice.
			if (false == this.triggerSelectSkill)
			{
				var skill = Skill.GetFirstIcon();
				if (true == Common.IsFocusPressed(skill.Btn))
				{
					this.triggerSelectSkill = true;
					Common.ReleaseAllFocus2(true);
					Common.CaptureFocus2(field.SkillMenu.Control.BtnLevelUp, true);
					
					UIBase.NComponent.Static.Instance.Temp = skill.Btn;
					
					skill.Btn.Handler.OnUp();
					Common.NotifySimpleText("UITutorialUI_SkillLevelup");
				}
				return;
			}
			
			if (false == this.triggerSelectLevelup)
			{
				if (true == Common.IsFocusPressed(field.SkillMenu.Control.BtnLevelUp))
				{
					this.triggerSelectLevelup = true;
					Common.ReleaseAllFocus2(true);
					
					// 지금 Tutorial은 Index[1]의 슬롯만 쓰이고 있으니 일단 하드코딩
					var registSlot = field.SkillMenu.Control.RegistSlots[1];
					Common.CaptureFocus2(registSlot.BtnRegist, true);
					
					UIBase.NComponent.Static.Instance.Temp = field.SkillMenu.Control.BtnLevelUp;
					
					field.SkillMenu.Control.BtnLevelUp.Handler.OnUp();
					Common.NotifySimpleText("UITutorialUI_SkillRegist");
				}
				return;
			}
			
			if (false == this.triggerSelectSlot)
			{
				// 지금 Tutorial은 Index[1]의 슬롯만 쓰이고 있으니 일단 하드코딩
				var registSlot = field.SkillMenu.Control.RegistSlots[1];
				if (true == Common.IsFocusPressed(registSlot.BtnRegist))
				{
					this.triggerSelectSlot = true;
					Common.ReleaseAllFocus2(true);
					Common.CaptureFocus2(field.SkillMenu.Control.BtnClose, true);
					
					UIBase.NComponent.Static.Instance.Temp = registSlot.BtnRegist;
					
					registSlot.BtnRegist.Handler.OnUp();
					Common.NotifySimpleText("UITutorialUI_CloseSkill");
				}
				return;
			}
			
			// The final stage waits until the skill menu is gone, then turns off background
			// blocking, drops focus and reports the task. After that, IsComplete can finish once
			// the next task is complete.
			if (false == this.triggerMenuClose)
			{
				if (null == field.SkillMenu)
				{
					this.triggerMenuClose = true;
					UIBase.InputBlocker.Instance.DisableBackground();
					Common.ReleaseAllFocus2();
					Common.CQ_Self(this.task);
				}
				return;
			}
		}
		
		public override void OnWait()
		{
		}
		
		public override void OnSelectNext(Page page)
		{
		}
		
		public override void OnSelectRefuse(Page page)
		{
		}
		
		public override void OnSelectAccept(Page page)
		{
		}
		
		public override void OnSelectComplete(Page page)
		{
		}
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}
		
		public override void OnContactNPC()
		{
		}
	}
}
