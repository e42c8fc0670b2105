/*
 * Guides the player, one press at a time, from the main menu button to the skill entry, the first
 * skill icon, the level-up button, a skill registration slot and finally the close button, then
 * calls CQ_Self on the task. Build looks up the task, the world and eight dummy agents once, and
 * IsActive and IsComplete gate the state on world and quest checks. OnEntry locks input and
 * focuses the menu button. OnUpdate then climbs a ladder of trigger flags, and each rung returns
 * until its condition holds. OnExit unlocks input and clears focus and notices.
 */
using ClientLogic.Table;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NStatic;
using UIBase.NComponent;
using UnityEngine;
using NGameObject.NControl;
using NGameObject.NControl.NSkill;
using NGameObject.NControl.NSkillPopup;
using NGameProcess.NField.NFunction.NTutorial;
using NGameObject.NObject;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap03
{
    class N09_OpenSkill : State
    {
        /// <summary>
        /// Set once by Build; task.NextTask drives IsComplete, and the final rung of OnUpdate
        /// passes task to CQ_Self.
        /// </summary>
        Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

        /// <summary>
        /// Progress flags for the OnUpdate ladder, tested top down. Each is set when its rung
        /// finishes, and only triggerMenu is cleared again, when the menu closes before the skill
        /// window opens.
        /// </summary>
        bool triggerMenu;
        bool triggerSkillMenu;
        bool triggerSelectSkill;
        bool triggerSelectLevelup;
        bool triggerSelectRegist;
        bool triggerSelectSlot;
        bool triggerMenuClose;

        /// <summary>
        /// Dummy agents found by Build. Every frame, OnUpdate shows the _01 entrance, Danika and
        /// Philius together with Astilda_02, and hides the rest.
        /// </summary>
        Dummy.BinaryFlyweight dummyElluelEntrance_01;
        Dummy.BinaryFlyweight dummyDanika_01;
        Dummy.BinaryFlyweight dummyPhilius_01;
        Dummy.BinaryFlyweight dummyAstilda_01;

        Dummy.BinaryFlyweight dummyElluelEntrance_02;
        Dummy.BinaryFlyweight dummyDanika_02;
        Dummy.BinaryFlyweight dummyPhilius_02;
        Dummy.BinaryFlyweight dummyAstilda_02;

        /// <summary>
        /// Returns false as soon as the task, the world or either group of four dummies has a
        /// missing entry; later groups are not looked up after an earlier failure.
        /// </summary>
        public override bool Build()
        {
            task = Common.FindTask("TutorialMercedes07", 2);
            if (task == null) { return false; }

            world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
            if (world == null) { return false; }

            dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
            dummyDanika_01 = Common.FindDummy("Danika_01");
            dummyPhilius_01 = Common.FindDummy("Philius_01");
            dummyAstilda_01 = Common.FindDummy("Astilda_01");
            if (dummyElluelEntrance_01 == null || dummyDanika_01 == null || dummyPhilius_01 == null || dummyAstilda_01 == null || dummyDanika_01 == null)
            {
                return false;
            }

            dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
            dummyDanika_02 = Common.FindDummy("Danika_02");
            dummyPhilius_02 = Common.FindDummy("Philius_02");
            dummyAstilda_02 = Common.FindDummy("Astilda_02");
            if (dummyElluelEntrance_02 == null || dummyDanika_02 == null || dummyPhilius_02 == null || dummyAstilda_02 == null || dummyDanika_02 == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Active only in the Fairyforest_02FrozenElluel_0 world and only while CheckQuestComplete
        /// holds for this step's task.
        /// </summary>
        public override bool IsActive()
        {
            if (!Common.CheckWorld(world)) { return false; }
            if (!Common.CheckQuestComplete(task)) { return false; }
            return true;
        }

        /// <summary>
        /// A non-Mercedes race or a passed task ends the state at once; otherwise it ends when the
        /// next task checks as complete.
        /// </summary>
        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes)) { return true; }
            if (Common.CheckQuestPass(task)) { return true; }

            var field = NGameObject.NObject.Static.Instance.Field;
            // While the skill window still exists, the state stays open even after the next task
            // checks complete, so it cannot end before the player closes that window.
            if (Common.CheckQuestComplete(task.NextTask))
            {
                if (field.SkillMenu != null)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Input is locked, and the main UI is cut down to status, jump, attack, skill, potion, bag
        /// and skill-menu parts. Focus goes to the menu button alone, and a notice tells the player
        /// to press it.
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

            Field field = NGameObject.NObject.Static.Instance.Field;
            Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton, false, false);

            CUIButton skill_button = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
            // The menu's skill entry starts unfocused; rung 1 of OnUpdate captures it once the
            // menu is visible.
            Common.ReleaseFocus2(skill_button);

            Common.NotifySimpleText("UITutorialUI_PressMenu");
        }

        /// <summary>
        /// Undoes OnEntry whichever rung was reached: input is unlocked, every focus is released
        /// and the notice is cleared.
        /// </summary>
        public override void OnExit()
        {
            Common.UnlockInput();
            Common.ReleaseAllFocus2(false);
            Common.ClearNotify();
        }

        /// <summary>
        /// Each frame first reapplies the display overrides (level shown as 250; HP, MP and EXP
        /// values, combat objects, quest icon, vertical menu and warps hidden), so anything that
        /// turned them back on is overridden. It then runs at most one block of the ladder, because
        /// every block returns.
        /// </summary>
        public override void OnUpdate()
        {
            Common.FakeLevel(250);
            Common.ShowHpValue(false);
            Common.ShowMpValue(false);
            Common.ShowExpValue(false);
            Common.ShowCombatObject(false);
            Common.HideSelfQuestIcon();
            Common.HideMainUIMenuVertical();
            Common.HideAllWarp();

            var field = NGameObject.NObject.Static.Instance.Field;
            // Without a field, the agents and the ladder are skipped for this frame; the display
            // overrides above have already run.
            if (field == null)
            {
                return;
            }
            Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
            Common.ShowAgent(dummyDanika_01, 0.3f);
            Common.ShowAgent(dummyPhilius_01, 0.3f);
            Common.ShowAgent(dummyAstilda_02, 0.3f);

            Common.HideAgent(dummyElluelEntrance_02);
            Common.HideAgent(dummyDanika_02);
            Common.HideAgent(dummyPhilius_02);
            Common.HideAgent(dummyAstilda_01);

            // Rung 1: once the menu is active in the hierarchy, its panel goes to
            // RaiseTutorialPanel and focus moves from the menu button to the skill entry.
            if (!triggerMenu)
            {
                if (field.Menu.Control.gameObject.activeInHierarchy)
                {
                    CUIButton skill_button = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;

                    Common.RaiseTutorialPanel(field.Menu.Control.gameObject);
                    Common.CaptureFocus2(skill_button, false, false);
                    Common.ReleaseFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
                    Common.NotifySimpleText("UITutorialUI_PressSkill");
                    triggerMenu = true;
                }

                return;
            }

            if (!triggerSkillMenu)
            {
                // If the player closed the menu again, focus on the skill entry is released. This
                // avoids leaving a highlight on a hidden button. Focus then returns to the menu
                // button and rung 1 starts over.
                if (!field.Menu.Control.gameObject.activeInHierarchy)
                {
                    CUIButton skill_button = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Skill].Button;
                    Common.ReleaseFocus2(skill_button);
                    // When the menu is hidden but the skill window already exists, the ladder does
                    // not restart and falls through to the check below.
                    if (field.SkillMenu == null)
                    {
                        Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton, false, false);
                        Common.NotifySimpleText("UITutorialUI_PressMenu");
                        triggerMenu = false;
                        return;
                    }
                }
                // Rung 2: the skill window and its control must both exist. All focus is released
                // before a new target is chosen.
                if (field.SkillMenu != null && null != field.SkillMenu.Control)
                {
                    Common.RaiseTutorialPanel(field.SkillMenu.Control.gameObject);
                    Common.ReleaseAllFocus2(true);

                    SkillIcon icon = NGameProcess.NField.NFunction.Skill.GetFirstIcon();
                    // The level label is compared as a string. A first icon showing "1" takes the
                    // level-up path. A missing icon or any other text, such as "2", sets
                    // triggerSelectSkill and triggerSelectLevelup and jumps straight to the slot
                    // at index 1.
                    if (null != icon && icon.lbLevel.text == "1")
                    {
                        Common.CaptureFocus2(icon.Btn, true, false);
                        Common.NotifySimpleText("UITutorialUI_SkillLevelup");
                    }
                    else
                    {
                        triggerSelectSkill = true;
                        triggerSelectLevelup = true;
                        RegistSlot slot = field.SkillMenu.Control.RegistSlots[1]; // 퀵 슬롯에 등록
                        Common.CaptureFocus2(slot.BtnRegist, true, false);
                        Common.NotifySimpleText("UITutorialUI_SkillRegist");
                    }

                    triggerSkillMenu = true;
                }

                return;
            }

            // Rung 3: waits for the focused first icon to be pressed, then moves focus to the
            // level-up button.
            if (!triggerSelectSkill)
            {
                SkillIcon icon = NGameProcess.NField.NFunction.Skill.GetFirstIcon();
                if (Common.IsFocusPressed(icon.Btn))
                {
                    triggerSelectSkill = true;
                    Common.ReleaseAllFocus2(true);
                    Common.CaptureFocus2(field.SkillMenu.Control.BtnLevelUp, true, false);
                    // Temp is set to the pressed button and its handler's OnUp is called directly,
                    // so the button's release action runs from here. Rungs 4 and 5 repeat this
                    // pattern.
                    UIBase.NComponent.Static.Instance.Temp = icon.Btn;
                    icon.Btn.Handler.OnUp();
                    Common.NotifySimpleText("UITutorialUI_SkillLevelup");
                }

                return;
            }

            // Rung 4: waits for the level-up press, then focuses the register button of
            // RegistSlots[1], the second slot.
            if (!triggerSelectLevelup)
            {
                if (Common.IsFocusPressed(field.SkillMenu.Control.BtnLevelUp))
                {
                    triggerSelectLevelup = true;
                    Common.ReleaseAllFocus2(true);

                    RegistSlot slot = field.SkillMenu.Control.RegistSlots[1]; // 퀵 슬롯에 등록
                    Common.CaptureFocus2(slot.BtnRegist, true, false);
                    UIBase.NComponent.Static.Instance.Temp = field.SkillMenu.Control.BtnLevelUp;
                    field.SkillMenu.Control.BtnLevelUp.Handler.OnUp();
                    Common.NotifySimpleText("UITutorialUI_SkillRegist");
                }

                return;
            }

            // Rung 5: waits for the register press, then focuses the skill window's close button.
            if (!triggerSelectSlot)
            {
                RegistSlot slot = field.SkillMenu.Control.RegistSlots[1]; // 퀵 슬롯에 등록
                if (Common.IsFocusPressed(slot.BtnRegist))
                {
                    triggerSelectSlot = true;
                    Common.ReleaseAllFocus2(true);
                    Common.CaptureFocus2(field.SkillMenu.Control.BtnClose, true, false);
                    UIBase.NComponent.Static.Instance.Temp = slot.BtnRegist;
                    slot.BtnRegist.Handler.OnUp();
                    Common.NotifySimpleText("UITutorialUI_CloseSkill");
                }

                return;
            }

            // Rung 6: once field.SkillMenu is null, the input blocker background is disabled,
            // focus is released and the task goes to CQ_Self. With every flag set, later frames
            // only reapply the overrides and agents.
            if (!triggerMenuClose)
            {
                if (field.SkillMenu == null)
                {
                    triggerMenuClose = true;
                    UIBase.InputBlocker.Instance.DisableBackground();
                    Common.ReleaseAllFocus2(false);
                    Common.CQ_Self(task);
                }

                return;
            }
        }

        /// <summary>
        /// This state does nothing on wait, on page selections, on tutorial skip or on NPC contact.
        /// </summary>
        public override void OnWait()
        {
        }

        public override void OnSelectNext(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSelectRefuse(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
        {
        }

        public override void OnContactNPC()
        {
        }
    }
}
