/*
 * Plays a self-talk step when task 1 of TutorialMercedes08 has started in the
 * Fairyforest_02FrozenElluel_0 world. Like N10_Self, it hides the main UI on entry, starts
 * SelfTalk, reapplies the display overrides every frame and restores the system message on exit.
 * It differs by keeping arrows visible each frame and by showing Danika_02 in place of Danika_01.
 */
using ClientLogic.Table;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NStatic;
using System.Collections;
using UIBase.NComponent;
using UnityEngine;
using NGameObject.NObject;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap03
{
    class N11_Self : State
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
        /// Returns false at the first missing task, world or dummy group.
        /// </summary>
        public override bool Build()
        {
            task = Common.FindTask("TutorialMercedes08", 1);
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
        /// Uses CheckQuestStart, so the step is active as soon as the task begins rather than when
        /// it completes.
        /// </summary>
        public override bool IsActive()
        {
            if (!Common.CheckWorld(world)) { return false; }
            if (!Common.CheckQuestStart(task)) { return false; }
            return true;
        }

        /// <summary>
        /// Done for other races, for a passed task, or once the next task checks complete.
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
            Common.HideMainUI();
            // The self-talk dialog starts once on entry.
            Common.StartCoroutine(SelfTalk());
        }

        public override void OnExit()
        {
            // Brings back the system message that OnUpdate hid.
            Common.ShowSystemMessage();
        }

        /// <summary>
        /// Every frame: the level is shown as 250, and HP, MP and EXP values, combat objects, quest
        /// icon, dialog close button, system message and warps are hidden.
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

            // Arrows are kept visible, although this state creates none itself.
            Common.UpdateArrowVisible(true);

            // Danika moves to her _02 dummy here; the entrance and Philius stay on _01 and Astilda
            // on _02.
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

        /// <summary>
        /// Calls TalkSelf(false) and ends on the first step without yielding a wait.
        /// </summary>
        IEnumerator SelfTalk()
        {
            Common.TalkSelf(false);
            yield break;
        }
    }
}
