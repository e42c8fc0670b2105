/*
 * Runs the movement tutorial on the frozen forest map. It applies while the player is in fromWorld
 * with the TutorialMercedes03 step complete, and it ends once that step is passed and the player
 * has left that world. It also ends at once for any race other than Mercedes. OnUpdate is called
 * repeatedly and does three things: it reapplies the HUD overrides, it tests terrain ids and
 * position thresholds, and it fires one-shot guidance steps. Each step first calls ReleaseTerrain
 * to wipe the previous step's arrows, effects, focus and notice, then sets its own flag. OnExit
 * repeats that cleanup, so nothing a step created outlives the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap02
{
    internal class N02_Move : State
    {
        /// <summary>
        /// The quest step resolved in Build. IsActive needs it complete and IsComplete needs it
        /// passed. OnUpdate hands it to CQ_Self after the player leaves fromWorld.
        /// </summary>
        private Task.BinaryFlyweight task = null;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld = null;
        /// <summary>
        /// Build resolves this world and fails if it is missing. The shown methods of this class
        /// never read it.
        /// </summary>
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld = null;
        /// <summary>
        /// There is one flag per guidance step. A set flag keeps its step from firing again on
        /// later updates while its conditions still hold. ReleaseTerrain clears all seven flags, so
        /// only the step that fired last keeps its flag. A step whose conditions hold again after
        /// another step has fired will fire again.
        /// </summary>
        private bool triggerStep1 = false;
        private bool triggerStep21 = false;
        private bool triggerStep22 = false;
        private bool triggerStep3 = false;
        private bool triggerStep4 = false;
        private bool triggerStep5 = false;
        private bool triggerStep6 = false;
        #region State Implementations

        public override bool Build()
        {
            // The lookups stop at the first null result and return false, which leaves the later
            // fields null.
            task = Common.FindTask("TutorialMercedes03", 2);
            if (task == null)       return false;

            fromWorld = Common.FindWorld("Fairyforest_01FrozenFloweryForest_0");
            if (fromWorld == null)  return false;

            toWorld = Common.FindWorld("Fairyforest_02FrozenElluel_0");
            if (toWorld == null)    return false;

            return true;
        }

        public override bool IsActive()
        {
            // The state applies only inside the forest world after the step is complete.
            if (!Common.CheckWorld(fromWorld))      return false;
            if (!Common.CheckQuestComplete(task))   return false;

            return true;
        }

        public override bool IsComplete()
        {
            // Any race but Mercedes finishes the state at once. Otherwise both checks must hold:
            // the step is passed and the player is no longer in fromWorld. Passing the step while
            // still in the forest keeps the state running.
            if (!Common.CheckRaceType(Common.Mercedes)) return true;
            if (Common.CheckQuestPass(task) && !Common.CheckWorld(fromWorld))  return true;

            return false;
        }

        public override void OnEntry()
        {
            // The main UI is hidden first, then only status, controller, jump and the warps are
            // brought back, so the player has just movement controls.
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();
            Common.ShowAllWarp();
        }

        public override void OnExit()
        {
            // This does the same cleanup as ReleaseTerrain without touching the flags. It also
            // shows the system message that OnUpdate hides on every update.
            Common.DeleteAllEffect();
            Common.DeleteAllArrow();
            Common.ReleaseAllFocus2(false);
            Common.ClearNotify();
            Common.ShowSystemMessage();
            Common.UnlockInput();
        }

        public override void OnUpdate()
        {
            // If the field, its interface or the control is missing, the update returns early.
            // That update then skips the HUD overrides, the step checks and the CQ_Self call.
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field == null)                          return;
            if (field.MainInterface == null)            return;

            MainInterface ui = field.MainInterface.Control;
            if (null == ui)                             return;

            // These overrides are set again on every update rather than once in OnEntry.
            Common.FakeLevel(250);
            Common.ShowHpValue(false);
            Common.ShowMpValue(false);
            Common.ShowExpValue(false);
            Common.ShowCombatObject(false);
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();
            Common.HideSystemMessage();
            Common.UpdateArrowVisible(true);

            // The four terrain blocks run in order 0, 6, 4, 1 on every update. If a later block
            // fires in the same update, its ReleaseTerrain removes what an earlier block just
            // created.
            if (Common.CheckTerrain(0))
            {
                if (!Common.CheckPositionX(860f))
                {
                    // Step 1 fires when CheckPositionX(860f) is false. It places four arrows at y
                    // 400 (x 900, 700, 500, 300), a navigation arrow at x 1025 and a notice.
                    if (!triggerStep1)
                    {
                        ReleaseTerrain();
                        triggerStep1 = true;
                        Common.CreateArrow(900, 400, 270);
                        Common.CreateArrow(700, 400, 270);
                        Common.CreateArrow(500, 400, 270);
                        Common.CreateArrow(300, 400, 270);
                        Common.CreateNaviArrow(1025, 400, 0);
                        Common.NotifySimpleText("UITutorialUI_MoveToArrowRope");
                    }
                }
                // Step 21 needs CheckPositionX(1027f) true and CheckPositionX(1035f) false. It
                // clears pressed input, makes the player stand, puts up three arrows at x 950 (y
                // 400, 500, 600), starts the rope effect and focuses the jump button.
                if (!Common.CheckPositionX(1035f) && Common.CheckPositionX(1027f))
                {
                    if (!triggerStep21)
                    {
                        ReleaseTerrain();
                        triggerStep21 = true;
                        Common.ClearPressed();
                        Common.SetStand();
                        Common.CreateArrow(950, 400, 0);
                        Common.CreateArrow(950, 500, 0);
                        Common.CreateArrow(950, 600, 0);
                        // RopeEffect's later effects appear after a half-second wait, so they come
                        // after this step's other guidance.
                        Common.StartCoroutine(RopeEffect());
                        Common.CaptureFocus2(ui.ControlContainer.JumpButton, false, false);
                        Common.NotifySimpleText("UITutorialUI_MoveToRopeJump");
                    }
                }
            }
            // Terrain 6 has no position test, so step 22 fires on the first update with this
            // terrain. It fires again only after another step clears its flag.
            if (Common.CheckTerrain(6))
            {
                if (!triggerStep22)
                {
                    ReleaseTerrain();
                    triggerStep22 = true;
                    Common.ClearPressed();
                    Common.CreateArrow(950, 400, 0);
                    Common.CreateArrow(950, 500, 0);
                    Common.CreateArrow(950, 600, 0);
                    // Unlike step 21, this step does not call SetStand. It focuses the up button
                    // instead of jump.
                    Common.CaptureFocus2(ui.ControlContainer.UpButton, false, false);
                    Common.NotifySimpleText("UITutorialUI_MoveToRopeUp");
                }
            }
            if (Common.CheckTerrain(4))
            {
                // Step 4 fires in the window where CheckPositionX(1250f) is true and
                // CheckPositionX(1300f) is false. It focuses both the down button and the jump
                // button.
                if (!Common.CheckPositionX(1300f) && Common.CheckPositionX(1250f))
                {
                    if (!triggerStep4)
                    {
                        ReleaseTerrain();
                        triggerStep4 = true;
                        Common.ClearPressed();
                        Common.SetStand();
                        Common.CaptureFocus2(ui.ControlContainer.DownButton, false, true);
                        Common.CaptureFocus2(ui.ControlContainer.JumpButton, false, false);
                        Common.NotifySimpleText("UITutorialUI_DownJump");
                    }
                }
                else if (!triggerStep3)
                {
                    ReleaseTerrain();
                    triggerStep3 = true;
                    Common.CreateArrow(1100, 850, 270);
                    Common.CreateNaviArrow(1250, 850, 0);
                    Common.NotifySimpleText("UITutorialUI_MoveToArrow");
                }
            }
            if (Common.CheckTerrain(1))
            {
                // The same window pattern as terrain 4: step 6 fires where CheckPositionX(1840f)
                // is true and CheckPositionX(1850f) is false, and step 5 fires everywhere else on
                // terrain 1.
                if (!Common.CheckPositionX(1850f) && Common.CheckPositionX(1840f))
                {
                    if (!triggerStep6)
                    {
                        ReleaseTerrain();
                        triggerStep6 = true;
                        Common.ClearPressed();
                        Common.SetStand();
                        // Input stays locked until the next ReleaseTerrain from another step, or
                        // until OnExit calls UnlockInput.
                        Common.LockInput();
                        Common.CaptureFocus2(field.MainInterface.Control.ControlContainer.UpButton, false, false);
                    }
                }
                else if (!triggerStep5)
                {
                    ReleaseTerrain();
                    triggerStep5 = true;
                    Common.ClearPressed();
                    Common.CreateArrow(1300, 650, 270);
                    Common.CreateArrow(1500, 650, 270);
                    Common.CreateArrow(1700, 650, 270);
                    Common.CreateNaviArrow(1840, 650, 0);
                    Common.NotifySimpleText("UITutorialUI_MoveToArrow");
                }
            }
            // This runs on every update while the player is outside fromWorld, not just once.
            if (!Common.CheckWorld(fromWorld))
            {
                Common.CQ_Self(task);
            }
        }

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

        public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
        {
        }

        public override void OnContactNPC()
        {
        }
        #endregion

        #region Local Functions
        /// <summary>
        /// Shared reset used before every step. It clears all step flags, deletes effects and
        /// arrows, releases focus, clears notices and unlocks input.
        /// </summary>
        private void ReleaseTerrain()
        {
            triggerStep1 = false;
            triggerStep21 = false;
            triggerStep22 = false;
            triggerStep3 = false;
            triggerStep4 = false;
            triggerStep5 = false;
            triggerStep6 = false;
            Common.DeleteAllEffect();
            Common.DeleteAllArrow();
            Common.ReleaseAllFocus2(false);
            Common.ClearNotify();
            Common.UnlockInput();
        }

        /// <summary>
        /// The first effect and sound play at once. After 0.5 seconds, five rope effects are placed
        /// at x 1025 from y 620 down to 340 in steps of 70, followed by a second sound.
        /// </summary>
        private IEnumerator RopeEffect()
        {
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", 1025, 500);
            Common.PlaySound("Sound/UI/Eff_T_RopeStart");
            yield return new WaitForSeconds(0.5f);
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1025, 620);
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1025, 550);
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1025, 480);
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1025, 410);
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1025, 340);
            Common.PlaySound("Sound/UI/Eff_T_RopeShine");
            yield break;
        }
        #endregion
    }
}
