/*
 * Plays the self-talk that opens the TutorialMercedes06 step 1 on the Elluel map. It applies in
 * that world once the step has started. It hides the main UI and starts a coroutine that calls
 * TalkSelf(false) once, without locking input. On every update it reapplies the HUD overrides and
 * keeps the _01 dummies shown and the _02 dummies hidden. The state ends for any non-Mercedes
 * race, when the step is passed, or as soon as CheckQuestProcess reports the step. OnExit restores
 * the system message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap03
{
    internal class N04_Self : State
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
            // Each lookup returns false at its first null result, and the dummy lookups below are
            // never reached.
            task = Common.FindTask("TutorialMercedes06", 1);
            if (task == null)       return false;

            world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
            if (world == null)      return false;


            dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
            dummyDanika_01 = Common.FindDummy("Danika_01");
            dummyPhilius_01 = Common.FindDummy("Philius_01");
            dummyAstilda_01 = Common.FindDummy("Astilda_01");
            // All four _01 dummies are fetched before one combined test, so a single missing dummy
            // fails Build.
            if (dummyElluelEntrance_01 == null ||
                dummyDanika_01 == null ||
                dummyPhilius_01 == null ||
                dummyAstilda_01 == null ||
                dummyDanika_01 == null)         return false;

            // The _02 lookups run only once the _01 set is complete.
            dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
            dummyDanika_02 = Common.FindDummy("Danika_02");
            dummyPhilius_02 = Common.FindDummy("Philius_02");
            dummyAstilda_02 = Common.FindDummy("Astilda_02");
            if (dummyElluelEntrance_02 == null ||
                dummyDanika_02 == null ||
                dummyPhilius_02 == null ||
                dummyAstilda_02 == null ||
                dummyDanika_02 == null)         return false;

            return true;
        }

        public override bool IsActive()
        {
            if (!Common.CheckWorld(world))      return false;

            // The state needs the step started, as in N01_Self.
            if (!Common.CheckQuestStart(task))  return false;

            return true;
        }

        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes)) return true;
            if (Common.CheckQuestPass(task))            return true;

            // This completion rule differs from the other Elluel states. CheckQuestProcess on this
            // step ends the state, where the others test the next step for completion instead.
            if (Common.CheckQuestProcess(task))

                return true;
            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();
            // Input is not locked here, so movement stays available during the talk.
            Common.StartCoroutine(SelfTalk());
        }

        public override void OnExit()
        {
            // This restores the system message that OnUpdate hides on every update.
            Common.ShowSystemMessage();
        }

        public override void OnUpdate()
        {
            // These overrides are reapplied on every update rather than set once.
            Common.FakeLevel(250);
            Common.ShowHpValue(false);
            Common.ShowMpValue(false);
            Common.ShowExpValue(false);
            Common.ShowCombatObject(false);
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();
            Common.HideSystemMessage();
            Common.HideAllWarp();
            // On every update the four _01 dummies get 0.3f and the four _02 dummies get 0f.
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

        #region Local Functions
        /// <summary>
        /// The body runs when the coroutine is first advanced. It calls TalkSelf(false) once and
        /// ends without waiting.
        /// </summary>
        private IEnumerator SelfTalk()
        {
            Common.TalkSelf(false);
            yield break;
        }
        #endregion
    }
}
