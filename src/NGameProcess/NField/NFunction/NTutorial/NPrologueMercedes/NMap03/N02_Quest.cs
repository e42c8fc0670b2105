/*
 * Guides the player along the Elluel map for the TutorialMercedes05 step 1. It applies in that
 * world once the step has started. OnEntry hides the main UI and brings back status, controller
 * and jump. It then lays out two trails of arrows, and OnExit deletes them. On every update it
 * reapplies the HUD overrides, keeps the arrows visible and keeps the _01 dummies shown and the
 * __02 dummies hidden. Input is never locked here. The state ends for any non-Mercedes race, when
 * the step is passed, or when the next step is complete.
 */
using UnityEngine;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap03
{
    internal class N02_Quest : State
    {
        private Task.BinaryFlyweight task = null;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = null;
        private Dummy.BinaryFlyweight dummyElluelEntrance_01 = null;
        private Dummy.BinaryFlyweight dummyDanika_01 = null;
        private Dummy.BinaryFlyweight dummyPhilius_01 = null;
        private Dummy.BinaryFlyweight dummyAstilda_01 = null;
        private Dummy.BinaryFlyweight dummyElluelEntrance_02 = null;
        private Dummy.BinaryFlyweight dummyDanika_02 = null;
        private Dummy.BinaryFlyweight dummyPhilius_02 = null;
        private Dummy.BinaryFlyweight dummyAstilda_02 = null;
        #region State Implementations

        public override bool Build()
        {
            // Each lookup returns false at its first null result. Later fields then stay null.
            task = Common.FindTask("TutorialMercedes05", 1);
            if (task == null)                           return false;

            world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
            if (world == null)                          return false;

            dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
            dummyDanika_01 = Common.FindDummy("Danika_01");
            dummyPhilius_01 = Common.FindDummy("Philius_01");
            dummyAstilda_01 = Common.FindDummy("Astilda_01");
            // All four _01 lookups run before the combined test, so any single missing dummy fails
            // Build.
            if (dummyElluelEntrance_01 == null ||
                dummyDanika_01 == null ||
                dummyPhilius_01 == null ||
                dummyAstilda_01 == null ||
                dummyDanika_01 == null)                 return false;

            dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
            dummyDanika_02 = Common.FindDummy("Danika_02");
            dummyPhilius_02 = Common.FindDummy("Philius_02");
            dummyAstilda_02 = Common.FindDummy("Astilda_02");
            if (dummyElluelEntrance_02 == null ||
                dummyDanika_02 == null ||
                dummyPhilius_02 == null ||
                dummyAstilda_02 == null ||
                dummyDanika_02 == null)                 return false;

            return true;
        }

        public override bool IsActive()
        {
            if (!Common.CheckWorld(world))              return false;
            // The state needs the step started, not completed.
            if (!Common.CheckQuestStart(task))          return false;

            return true;
        }

        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes)) return true;
            if (Common.CheckQuestPass(task))            return true;
            // A completed next step also ends this state, even if this step was never marked
            // passed.
            if (Common.CheckQuestComplete(task.NextTask))

                return true;
            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();
            // The first trail has six arrows. Three sit at y 350 (x 500, 700, 900), one at x 1100
            // y 400 with angle -65, and two at y 500 (x 1300, 1500).
            Common.CreateArrow(500, 350, 270);
            Common.CreateArrow(700, 350, 270);
            Common.CreateArrow(900, 350, 270);
            Common.CreateArrow(1100, 400, -65);
            Common.CreateArrow(1300, 500, 270);
            Common.CreateArrow(1500, 500, 270);

            // The second trail has nine arrows at y 500 from x 2500 to 4100, 200 apart, all
            // created with 90 as the last argument.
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
            // Arrows are deleted here because OnEntry is the only place that creates them. They
            // are not rebuilt during OnUpdate.
            Common.DeleteAllArrow();
            Common.ShowSystemMessage();
        }

        public override void OnUpdate()
        {
            Common.FakeLevel(250);
            Common.ShowHpValue(false);
            Common.ShowMpValue(false);
            Common.ShowExpValue(false);
            Common.ShowCombatObject(false);
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();
            Common.HideSystemMessage();
            Common.HideAllWarp();
            // UpdateArrowVisible(true) runs on every update to keep the arrows from OnEntry
            // visible.
            Common.UpdateArrowVisible(true);
            // The dummy sets are forced on every update: each _01 dummy gets 0.3f and each _02
            // dummy gets 0f.
            Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
            Common.ShowAgent(dummyDanika_01, 0.3f);
            Common.ShowAgent(dummyPhilius_01, 0.3f);
            Common.ShowAgent(dummyAstilda_01, 0.3f);
            Common.HideAgent(dummyElluelEntrance_02, 0f);
            Common.HideAgent(dummyDanika_02, 0f);
            Common.HideAgent(dummyPhilius_02, 0f);
            Common.HideAgent(dummyAstilda_02, 0f);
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
    }
}
