/*
 * Reports the second step of TutorialMercedes11 in the black road world, then stays open until any
 * reward popup closes. Build resolves this task, the first step of TutorialMercedes12, the world
 * and a King's Seat place, and fails if any is missing. OnEntry hides the UI, locks input and runs
 * SelfTask, which sends CQ_Self for the task. OnExit only unlocks input, so the main UI stays
 * hidden after this state. The state ends for non-Mercedes characters or once either task is
 * passed, but not while a quest reward popup is active.
 */
using System.Collections;
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap04
{
    class N03_SkipReward : State
    {
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        /// <summary>
        /// A pass of this later task also ends the state; see IsComplete.
        /// </summary>
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight finishTask;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

        public override bool Build()
        {
            this.task = Common.FindTask("TutorialMercedes11", 2);

            if (this.task == null)
                return false;

            this.finishTask = Common.FindTask("TutorialMercedes12", 1);

            if (this.finishTask == null)
                return false;

            this.world = Common.FindWorld("Fairyforest_00blackroad_0");

            if (this.world == null)
                return false;

            this.place = Common.FindPlace("Fairyforest_05KingsSeat_0_P01");

            if (this.place == null)
                return false;

            return true;
        }

        public override bool IsActive()
        {
            if (!Common.CheckWorld(this.world))
                return false;

            if (!Common.CheckQuestComplete(this.task))
                return false;

            return true;
        }
        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes))
                return true;

            // Checked before the pass checks, so an open reward popup keeps the state running even
            // after its task has passed. Only the race check comes earlier.
            if (Common.CheckActiveQuestRewardPopup())
                return false;

            if (Common.CheckQuestPass(this.task))
                return true;

            if (Common.CheckQuestPass(this.finishTask))
                return true;

            return false;
        }

        public override void OnEntry()
        {
            Common.HideSystemMessage();
            Common.HideMainUI();
            Common.LockInput();
            // SelfTask yields nothing before calling CQ_Self, so the report is the coroutine's
            // first and only step.
            Common.StartCoroutine(SelfTask());
        }

        public override void OnExit()
        {
            Common.UnlockInput();
        }

        public override void OnUpdate()
        {
            // Reapplied on every update, as in the other prologue states: fake level 250, hidden
            // stats, combat objects, quest icon, close button, system messages and warps.
            Common.FakeLevel(250);
            Common.ShowHpValue(false);
            Common.ShowMpValue(false);
            Common.ShowExpValue(false);
            Common.ShowCombatObject(false);
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();

            Common.HideSystemMessage();
            Common.HideAllWarp();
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

        private IEnumerator SelfTask()
        {
            Common.CQ_Self(this.task);
            yield break;
        }
    }
}
