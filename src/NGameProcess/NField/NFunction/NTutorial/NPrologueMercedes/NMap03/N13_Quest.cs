/*
 * Marks a path with arrows once task 1 of TutorialMercedes09 has started in the
 * Fairyforest_02FrozenElluel_0 world. It follows the same pattern as N12_Quest: Build resolves the
 * task, the world and eight dummies, and OnEntry trims the main UI and creates fifteen arrows.
 * OnUpdate reapplies overrides, arrow visibility and agents each frame, and OnExit deletes the
 * arrows. It differs in its activation check, the third argument of the first six arrows and the
 * entrance dummy shown.
 */
using ClientLogic.Table;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NStatic;
using UIBase.NComponent;
using UnityEngine;
using NGameObject.NObject;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap03
{
    class N13_Quest : State
    {
        Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

        Dummy.BinaryFlyweight dummyElluelEntrance_01;
        Dummy.BinaryFlyweight dummyDanika_01;
        Dummy.BinaryFlyweight dummyPhilius_01;
        Dummy.BinaryFlyweight dummyAstilda_01;

        Dummy.BinaryFlyweight dummyElluelEntrance_02;
        Dummy.BinaryFlyweight dummyDanika_02;
        Dummy.BinaryFlyweight dummyPhilius_02;
        Dummy.BinaryFlyweight dummyAstilda_02;

        /// <summary>
        /// Stops at the first missing task, world or dummy group and returns false.
        /// </summary>
        public override bool Build()
        {
            task = Common.FindTask("TutorialMercedes09", 1);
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
        /// Uses CheckQuestStart, so the state is active from the moment the task begins.
        /// </summary>
        public override bool IsActive()
        {
            if (!Common.CheckWorld(world)) { return false; }
            if (!Common.CheckQuestStart(task)) { return false; }
            return true;
        }

        /// <summary>
        /// Ends for other races, for a passed task, or once the next task checks complete.
        /// </summary>
        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes)) { return true; }
            if (Common.CheckQuestPass(task)) { return true; }
            if (Common.CheckQuestComplete(task.NextTask)) { return true; }
            return false;
        }

        public override void OnEntry()
        {
            // Status, controller and jump come back after the main UI is hidden.
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();

            // Same first and second arguments as the first group in N12_Quest. The third argument
            // is 270 instead of 90 and -65 instead of 115, so each differs from N12_Quest by 180.
            Common.CreateArrow(500, 350, 270);
            Common.CreateArrow(700, 350, 270);
            Common.CreateArrow(900, 350, 270);
            Common.CreateArrow(1100, 400, -65);
            Common.CreateArrow(1300, 500, 270);
            Common.CreateArrow(1500, 500, 270);

            // The nine arrows from 2500 to 4100 match N12_Quest exactly, with a third argument of
            // 90.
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
            // Deletes every arrow made in OnEntry and shows the system message that OnUpdate
            // hides.
            Common.DeleteAllArrow();
            Common.ShowSystemMessage();
        }

        /// <summary>
        /// Each frame: the level is shown as 250; stat values, combat objects, quest icon, dialog
        /// close button, system message and warps are hidden; and arrows are kept visible.
        /// </summary>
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

            Common.UpdateArrowVisible(true);

            // ElluelEntrance_02 replaces _01 here; Danika and Astilda stay on _02 and Philius on
            // _01.
            Common.ShowAgent(dummyElluelEntrance_02, 0.3f);
            Common.ShowAgent(dummyDanika_02, 0.3f);
            Common.ShowAgent(dummyPhilius_01, 0.3f);
            Common.ShowAgent(dummyAstilda_02, 0.3f);

            Common.HideAgent(dummyElluelEntrance_01);
            Common.HideAgent(dummyDanika_01);
            Common.HideAgent(dummyPhilius_02);
            Common.HideAgent(dummyAstilda_01);
        }

        /// <summary>
        /// Empty handlers: this state ignores waits, page choices, tutorial skip and NPC contact.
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
