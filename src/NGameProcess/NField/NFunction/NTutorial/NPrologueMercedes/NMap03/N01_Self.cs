/*
 * Controls the first self-talk on the Elluel map. It applies in that world once the
 * TutorialMercedes04 step 1 has started. On entry it hides the main UI, locks input and starts a
 * coroutine that calls TalkSelf(false) once. On every update it reapplies the HUD overrides, shows
 * the four _01 dummies and hides the four _02 dummies. It finishes for any non-Mercedes race, when
 * the step is passed, or when the step after it is complete. OnExit then unlocks input and
 * restores the system message.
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
    internal class N01_Self : State
    {
        private Task.BinaryFlyweight task = null;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = null;
        /// <summary>
        /// Build requires this place to resolve. The shown methods of this class never read it.
        /// </summary>
        private Place.Flyweight place = null;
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
            // The task, world and place lookups each return false on a null result. That stops
            // Build before any dummy is looked up.
            task = Common.FindTask("TutorialMercedes04", 1);
            if (task == null)       return false;

            world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
            if (world == null)      return false;

            place = Common.FindPlace("Fairyforest_02FrozenElluel_0_Start2");
            if (place == null)      return false;

            dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
            dummyDanika_01 = Common.FindDummy("Danika_01");
            dummyPhilius_01 = Common.FindDummy("Philius_01");
            dummyAstilda_01 = Common.FindDummy("Astilda_01");
            // The four _01 dummies are all fetched before one combined null test, so one missing
            // dummy fails Build as a whole.
            if (dummyElluelEntrance_01 == null ||
                dummyDanika_01 == null ||
                dummyPhilius_01 == null ||
                dummyAstilda_01 == null ||
                dummyDanika_01 == null)         return false;

            // The _02 set is only looked up once every _01 dummy has been found.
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
            // Unlike N03_Self, this state waits for the step to be started, not completed.
            if (!Common.CheckQuestStart(task))  return false;

            return true;
        }

        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes)) return true;
            if (Common.CheckQuestPass(task))            return true;
            // A completed next step also finishes this state, so the state does not stay open once
            // the quest has moved on.
            if (Common.CheckQuestComplete(task.NextTask))

                return true;
            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();
            // Input stays locked for the whole state and is released only in OnExit.
            Common.LockInput();
            Common.StartCoroutine(SelfTalk());
        }

        public override void OnExit()
        {
            Common.UnlockInput();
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
            // Each of the four _01 dummies gets 0.3f and each of the four _02 dummies gets 0f on
            // every update. The four ShowAgent calls come before the four HideAgent calls.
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
        /// An iterator body only runs when it is first advanced, so TalkSelf(false) runs when the
        /// coroutine starts. The coroutine then ends without waiting.
        /// </summary>
        private IEnumerator SelfTalk()
        {
            Common.TalkSelf(false);
            yield break;
        }
        #endregion
    }
}
