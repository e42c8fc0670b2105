/*
 * Marks a path with arrows while task 2 of TutorialMercedes08 checks complete in the
 * Fairyforest_02FrozenElluel_0 world. Build resolves the task, the world and eight dummies.
 * OnEntry cuts the main UI down to status, controller and jump, and creates fifteen arrows.
 * OnUpdate reapplies the display overrides, arrow visibility and agent layout each frame, and
 * OnExit deletes every arrow and shows the system message again. The state ends for other races,
 * for a passed task, or when the next task checks complete.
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
    class N12_Quest : State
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
        /// Fails at the first missing task, world or dummy group, and the fields after it stay
        /// null.
        /// </summary>
        public override bool Build()
        {
            task = Common.FindTask("TutorialMercedes08", 2);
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
        /// Active while CheckQuestComplete holds for task 2 in this world.
        /// </summary>
        public override bool IsActive()
        {
            if (!Common.CheckWorld(world)) { return false; }
            if (!Common.CheckQuestComplete(task)) { return false; }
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
            // Only status, controller and jump are shown again after the main UI is hidden.
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();

            // First group of six arrows: the first argument runs from 500 to 1500 in steps of 200.
            // The second argument is 350, then rises to 400 and 500. The third is 90, except 115
            // for the fourth arrow.
            Common.CreateArrow(500, 350, 90);
            Common.CreateArrow(700, 350, 90);
            Common.CreateArrow(900, 350, 90);
            Common.CreateArrow(1100, 400, 115);
            Common.CreateArrow(1300, 500, 90);
            Common.CreateArrow(1500, 500, 90);

            // Second group of nine arrows, from 2500 to 4100 in steps of 200, all with 500 and 90.
            // Nothing is placed between 1500 and 2500.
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
            // Removes all arrows, including both groups made in OnEntry.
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

            // Same layout as N11_Self: Danika_02 is shown with the _01 entrance, Philius_01 and
            // Astilda_02.
            Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
            Common.ShowAgent(dummyDanika_02, 0.3f);
            Common.ShowAgent(dummyPhilius_01, 0.3f);
            Common.ShowAgent(dummyAstilda_02, 0.3f);

            Common.HideAgent(dummyElluelEntrance_02);
            Common.HideAgent(dummyDanika_01);
            Common.HideAgent(dummyPhilius_02);
            Common.HideAgent(dummyAstilda_01);
        }

        /// <summary>
        /// No handling for waits, page choices, tutorial skip or NPC contact.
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
