/*
 * Guides the player through opening the skill window from the main menu, leveling up the first
 * skill, registering it to a slot and closing the window. Build resolves the quest task and the
 * world. IsActive and IsComplete gate the state on that world, the task's progress, the race type
 * and whether the skill window is open. OnEntry locks input and focuses the menu button. OnUpdate
 * then walks a chain of trigger flags in a fixed order and handles at most one step per call,
 * because every branch returns; each step moves focus to the next button and swaps the hint text.
 * OnExit unlocks input and drops all focus and notices.
 */
using Logic;
using NGameObject.NControl;
using NGameObject.NControl.NSkill;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NHud;
using NGameObject.NTapjoy;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap02
{
    public class N10_OpenSkill : State
    {
        /// <summary>
        /// Set once the menu panel is seen open and its skill entry has focus. It is cleared again
        /// if the menu closes without the skill window opening, which sends the flow back to the
        /// menu-button step.
        /// </summary>
        bool triggerMenu;
        bool triggerSkillMenu;

        /// <summary>
        /// These flags mark the later steps as done, in the order OnUpdate checks them.
        /// Select-skill and level-up are both set together when the first skill icon is missing or
        /// its level label is not "1".
        /// </summary>
        bool triggerSelectSkill;
        bool triggerSelectLevelup;
        bool triggerSelectRegist;
        bool triggerSelectSlot;
        bool triggerMenuClose;

        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

        public N10_OpenSkill()
        {
        }

        public override bool Build()
        {
            // Build returns false as soon as either lookup comes back null.
            this.task = Common.FindTask("Tutorial05", 1);
            if (null == this.task)
            {
                return false;
            }
            this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
            if (null == this.world)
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
            if (false == Common.CheckQuestProcess(this.task))
            {
                return false;
            }
            return true;
        }

        public override bool IsComplete()
        {
            // A character that is not of the Adventurer race counts as complete at once, so the
            // state does not apply to it.
            if (false == Common.CheckRaceType(Common.Adventurer))
            {
                return true;
            }
            if (true == Common.CheckQuestPass(this.task))
            {
                return true;
            }

            Field scene = NGameObject.NObject.Static.Instance.Field;
            // A passed task ends the state right away. Otherwise it also ends when the following
            // task is complete and the skill window is gone; while the window is still open it
            // stays incomplete, so the closing step can run.
            if (true == Common.CheckQuestComplete(this.task.NextTask))
            {
                // Skill window를 연후 complete 되므로 이를 기준으로 한다.
                if (false == (null != scene.SkillMenu))
                {
                    return true;
                }
            }
            return false;
        }

        public override void OnEntry()
        {
            // Input is locked and only the listed main-UI parts are shown again after hiding
            // everything.
            Common.LockInput();
            Common.HideMainUI();
            
            Common.ShowMainUIStatus();
            Common.ShowMainUIJump();
            Common.ShowMainUIAttack();
            Common.ShowMainUISkill();
            Common.ShowMainUIPotion();
            Common.ShowMainUIMenuBag();
            Common.ShowMainUIMenuSkill();

            Field scene = NGameObject.NObject.Static.Instance.Field;
            // The menu button takes focus, and the skill entry of the menu is released ahead of
            // the menu being opened.
            Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton);
            CUIButton btn = scene.Menu.Control.Tree[Menu.EType.Skill].Button;
            Common.ReleaseFocus2(btn);
            Common.NotifySimpleText("UITutorialUI_PressMenu");
        }

        public override void OnExit()
        {
            Common.UnlockInput();
            Common.ReleaseAllFocus2(false);
            Common.ClearNotify();
        }

        public override void OnUpdate()
        {
            // These hides run on every update call, not only on entry, so anything that shows
            // these elements again is hidden again.
            Common.HideSelfQuestIcon();
            Common.HideMainUIMenuVertical();
            Common.HideAllWarp();

            Field scene = NGameObject.NObject.Static.Instance.Field;
            // Step one waits until the menu panel is active in the hierarchy. It then raises the
            // panel, moves focus from the menu button to the skill entry and changes the hint.
            if (false == this.triggerMenu)
            {
                if (true == scene.Menu.Control.gameObject.activeInHierarchy)
                {
                    CUIButton btn = scene.Menu.Control.Tree[Menu.EType.Skill].Button;
                    Common.RaiseTutorialPanel(scene.Menu.Control.gameObject);
                    Common.CaptureFocus2(btn);
                    Common.ReleaseFocus2(scene.MainInterface.Control.MenuContainer.MenuButton);
                    Common.NotifySimpleText("UITutorialUI_PressSkill");
                    this.triggerMenu = true;
                }
                return;
            }
            if (false == this.triggerSkillMenu)
            {
                // If the menu closed and no skill window exists, the menu was dismissed without
                // opening skills. Focus goes back to the menu button and triggerMenu is cleared,
                // so step one repeats.
                if (false == scene.Menu.Control.gameObject.activeInHierarchy)
                {
                    CUIButton btn = scene.Menu.Control.Tree[Menu.EType.Skill].Button;
                    Common.ReleaseFocus2(btn);
                    if (null == scene.SkillMenu)
                    {
                        Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton);
                        Common.NotifySimpleText("UITutorialUI_PressMenu");
                        this.triggerMenu = false;
                        return;
                    }
                }
                // Once both the skill window and its control exist, the window is raised and all
                // focus is released with true before the next target is focused.
                if ((null != scene.SkillMenu) && (null != scene.SkillMenu.Control))
                {
                    Common.RaiseTutorialPanel(scene.SkillMenu.Control.gameObject);
                    Common.ReleaseAllFocus2(true);

                    SkillIcon icon = Skill.GetFirstIcon();
                    // A level label of exactly "1" picks the level-up path. Any other label, or no
                    // icon at all, skips straight to the register button of the slot at index 1.
                    if ((null != icon) && (icon.lbLevel.text == "1"))
                    {
                        Common.CaptureFocus2(icon.Btn, true);
                        Common.NotifySimpleText("UITutorialUI_SkillLevelup");
                    }
                    else
                    {
                        // 이미 레벨이 1 이상 일 경우 레벨업은 생략한다.
                        this.triggerSelectSkill = true;
                        this.triggerSelectLevelup = true;
                        NGameObject.NControl.NSkillPopup.RegistSlot slot = scene.SkillMenu.Control.RegistSlots[1];
                        Common.CaptureFocus2(slot.BtnRegist, true);
                        Common.NotifySimpleText("UITutorialUI_SkillRegist");
                    }
                    this.triggerSkillMenu = true;
                }
                return;
            }
            // Step three waits for the focused first icon to be pressed. The pressed button is
            // stored in Temp and its handler's OnUp is called directly, after focus has moved to
            // the level-up button. The next two steps follow the same pattern.
            if (false == this.triggerSelectSkill)
            {
                SkillIcon icon = Skill.GetFirstIcon();
                if (true == Common.IsFocusPressed(icon.Btn))
                {
                    this.triggerSelectSkill = true;
                    Common.ReleaseAllFocus2(true);
                    Common.CaptureFocus2(scene.SkillMenu.Control.BtnLevelUp, true);
                    UIBase.NComponent.Static.Instance.Temp = icon.Btn;
                    icon.Btn.Handler.OnUp();
                    Common.NotifySimpleText("UITutorialUI_SkillLevelup");
                }
                return;
            }
            if (false == this.triggerSelectLevelup)
            {
                // Step four: after the level-up button is pressed, focus moves to the register
                // button of the slot at index 1.
                if (true == Common.IsFocusPressed(scene.SkillMenu.Control.BtnLevelUp))
                {
                    this.triggerSelectLevelup = true;
                    Common.ReleaseAllFocus2(true);
                    NGameObject.NControl.NSkillPopup.RegistSlot slot = scene.SkillMenu.Control.RegistSlots[1];
                    Common.CaptureFocus2(slot.BtnRegist, true);
                    UIBase.NComponent.Static.Instance.Temp = scene.SkillMenu.Control.BtnLevelUp;
                    scene.SkillMenu.Control.BtnLevelUp.Handler.OnUp();
                    Common.NotifySimpleText("UITutorialUI_SkillRegist");
                }
                return;
            }
            if (false == this.triggerSelectSlot)
            {
                NGameObject.NControl.NSkillPopup.RegistSlot slot = scene.SkillMenu.Control.RegistSlots[1];
                // Step five: after the slot's register button is pressed, focus moves to the skill
                // window's close button.
                if (true == Common.IsFocusPressed(slot.BtnRegist))
                {
                    this.triggerSelectSlot = true;
                    Common.ReleaseAllFocus2(true);
                    Common.CaptureFocus2(scene.SkillMenu.Control.BtnClose, true);
                    UIBase.NComponent.Static.Instance.Temp = slot.BtnRegist;
                    slot.BtnRegist.Handler.OnUp();
                    Common.NotifySimpleText("UITutorialUI_CloseSkill");
                }
                return;
            }
            if (false == this.triggerMenuClose)
            {
                // The last step treats a null skill window as closed. It disables the background
                // blocker, releases focus with false and sends QA_Tutorial for the task; after
                // this, OnUpdate only repeats the hides.
                if (null == scene.SkillMenu)
                {
                    this.triggerMenuClose = true;
                    UIBase.InputBlocker.Instance.DisableBackground();
                    Common.ReleaseAllFocus2(false);
                    Common.QA_Tutorial(task);
                }
                return;
            }
        }
    }
}
