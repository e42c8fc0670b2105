/*
 * Runs the warp step of the Mercedes prologue on the frozen Elluel map, guiding the player to a
 * warp gate once the second step of TutorialMercedes09 is complete in the source world. Build
 * resolves the task, both worlds and eight dummy agents, and fails if any of them is missing.
 * OnEntry sets up a reduced UI and a trail of arrows. OnUpdate reapplies the tutorial display on
 * every update, watches the player's X position near the gate, and reports the step once the
 * player is in another world. OnExit removes the arrows, effects and focus. The state ends once
 * the task is passed and the player has left the source world, or at once for any race other than
 * Mercedes.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap03
{
    internal class N14_Warp : State
    {
        private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyElluelEntrance_01;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyDanika_01;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyPhilius_01;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyAstilda_01;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyElluelEntrance_02;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyDanika_02;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyPhilius_02;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyAstilda_02;

        /// <summary>
        /// Set the first time the player reaches the gate band while a warp gate is present, so
        /// stopping, input locking and focus capture happen once. It is cleared when either
        /// condition stops holding, which also releases the focus.
        /// </summary>
        private bool triggerWarp = false;

        public override bool Build()
        {
            // Second step of TutorialMercedes09; IsActive only lets this state run once
            // CheckQuestComplete holds for it.
            this.task = Common.FindTask("TutorialMercedes09", 2);

            if (this.task == null)
                return false;

            this.fromWorld = Common.FindWorld("Fairyforest_02FrozenElluel_0");

            if (this.fromWorld == null)
                return false;

            this.toWorld = Common.FindWorld("Fairyforest_03FrozenKingsSeat_0");

            if (this.toWorld == null)
                return false;

            this.dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
            this.dummyDanika_01 = Common.FindDummy("Danika_01");
            this.dummyPhilius_01 = Common.FindDummy("Philius_01");
            this.dummyAstilda_01 = Common.FindDummy("Astilda_01");

            // If any of the _01 dummies is missing, Build fails, so OnUpdate can hide all of them
            // without null checks.
            if (this.dummyElluelEntrance_01 == null || this.dummyDanika_01 == null || this.dummyPhilius_01 == null || this.dummyAstilda_01 == null || this.dummyDanika_01 == null)
                return false;

            this.dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
            this.dummyDanika_02 = Common.FindDummy("Danika_02");
            this.dummyPhilius_02 = Common.FindDummy("Philius_02");
            this.dummyAstilda_02 = Common.FindDummy("Astilda_02");

            // The same rule applies to the _02 set that OnUpdate shows.
            if (this.dummyElluelEntrance_02 == null || this.dummyDanika_02 == null || this.dummyPhilius_02 == null || this.dummyAstilda_02 == null || this.dummyDanika_02 == null)
                return false;

            return true;
        }

        public override bool IsActive()
        {
            if (!Common.CheckWorld(this.fromWorld))
                return false;

            if (!Common.CheckQuestComplete(this.task))
                return false;

            return true;
        }

        public override bool IsComplete()
        {
            // Non-Mercedes characters finish this state immediately, so none of its UI changes
            // reach them.
            if (!Common.CheckRaceType(Common.Mercedes))
                return true;

            // Both conditions are needed: a passed task alone does not end the state while the
            // player still stands in the source world.
            if (Common.CheckQuestPass(this.task) && !Common.CheckWorld(this.fromWorld))
                return true;

            return false;
        }

        public override void OnEntry()
        {
            // Hides the whole main UI, then brings back only the status, controller and jump
            // parts, and shows warps so the gate can be reached.
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();
            Common.ShowAllWarp();

            // All arrows sit at y 500: three at x 1700, 1900 and 2100 with angles 270, 270 and
            // -65, then nine at 200-unit steps from 2500 to 4100, all with angle 90.
            Common.CreateArrow(1700, 500, 270);
            Common.CreateArrow(1900, 500, 270);
            Common.CreateArrow(2100, 500, -65);

            Common.CreateArrow(2500, 500, 90);
            Common.CreateArrow(2700, 500, 90);
            Common.CreateArrow(2900, 500, 90);
            Common.CreateArrow(3100, 500, 90);
            Common.CreateArrow(3300, 500, 90);
            Common.CreateArrow(3500, 500, 90);
            Common.CreateArrow(3700, 500, 90);
            Common.CreateArrow(3900, 500, 90);
            Common.CreateArrow(4100, 500, 90);
        }

        public override void OnExit()
        {
            // Clears what OnEntry and OnUpdate set up, then shows system messages again.
            Common.DeleteAllEffect();
            Common.DeleteAllArrow();
            Common.ReleaseAllFocus2(false);
            Common.ShowSystemMessage();
        }

        public override void OnUpdate()
        {
            NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;

            if (instance == null)
                return;

            // These display overrides are reapplied on every update rather than once, so they hold
            // for as long as the state runs; the level shown is faked as 250.
            Common.FakeLevel(250);
            Common.ShowHpValue(false);
            Common.ShowMpValue(false);
            Common.ShowExpValue(false);
            Common.ShowCombatObject(false);
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();
            Common.UpdateArrowVisible(true);
            // On each update the _02 dummies are shown with 0.3 and the _01 dummies hidden with 0.
            Common.ShowAgent(this.dummyElluelEntrance_02, 0.3f);
            Common.ShowAgent(this.dummyDanika_02, 0.3f);
            Common.ShowAgent(this.dummyPhilius_02, 0.3f);
            Common.ShowAgent(this.dummyAstilda_02, 0.3f);
            Common.HideAgent(this.dummyElluelEntrance_01, 0f);
            Common.HideAgent(this.dummyDanika_01, 0f);
            Common.HideAgent(this.dummyPhilius_01, 0f);
            Common.HideAgent(this.dummyAstilda_01, 0f);

            // The gate logic runs only while the player object exists and has a warp gate;
            // otherwise any earlier trigger is undone in the else branch.
            if (instance.PC != null && null != instance.PC.warpgate)
            {
                // Fires when CheckPositionX passes for 2167 but fails for 2215, which picks out
                // one band of X positions at the gate.
                if (!Common.CheckPositionX(2215) && Common.CheckPositionX(2167))
                {
                    if (!this.triggerWarp)
                    {
                        this.triggerWarp = true;

                        // Stops the character and locks input, then captures focus on the
                        // controller's up button. Each link in the chain to that button is checked
                        // for null first.
                        Common.SetStand();
                        Common.LockInput();

                        if (instance.MainInterface != null && null != instance.MainInterface.Control && null != instance.MainInterface.Control.ControlContainer)
                            Common.CaptureFocus2(instance.MainInterface.Control.ControlContainer.UpButton, false, false);
                    }
                }
                else if (this.triggerWarp)
                {
                    // Leaving the band resets the trigger and releases focus, so coming back into
                    // the band fires it again.
                    this.triggerWarp = false;
                    Common.ReleaseAllFocus2(false);
                }
            }
            else
            {
                if (this.triggerWarp)
                {
                    this.triggerWarp = false;
                    Common.ReleaseAllFocus2(false);
                }
            }

            // Once the player is in another world, the step is reported with CQ_Self. This call is
            // made on every update that runs outside the source world.
            if (!Common.CheckWorld(this.fromWorld))
                Common.CQ_Self(this.task);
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
