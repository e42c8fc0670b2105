/*
 * Opens the first step of TutorialMercedes10 in the frozen King's Seat world with a short
 * self-talk scene. Build resolves the task, the world and a start place, and fails if any is
 * missing. The state is active once the task has started in that world. OnEntry hides the UI,
 * locks input and starts SelfTalk; OnSelectComplete starts ExitFx to take down the letterbox, and
 * OnExit unlocks input. The state ends when the task is passed, the next task is complete, or the
 * character is not Mercedes.
 */
using System.Collections;
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap04
{
    internal class N01_Self : State
    {
        private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

        public override bool Build()
        {
            this.task = Common.FindTask("TutorialMercedes10", 1);

            if (this.task == null)
                return false;

            this.world = Common.FindWorld("Fairyforest_03FrozenKingsSeat_0");

            if (this.world == null)
                return false;

            this.place = Common.FindPlace("Fairyforest_03FrozenKingsSeat_0_Start1");

            if (this.place == null)
                return false;

            return true;
        }

        public override bool IsActive()
        {
            if (!Common.CheckWorld(this.world))
                return false;

            if (!Common.CheckQuestStart(this.task))
                return false;

            return true;
        }

        public override bool IsComplete()
        {
            if (!Common.CheckRaceType(Common.Mercedes))
                return true;

            if (Common.CheckQuestPass(this.task))
                return true;

            // Also ends the state when the following step is already complete, which covers a
            // player who arrives here with that step done.
            if (Common.CheckQuestComplete(this.task.NextTask))
                return true;

            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();
            Common.LockInput();
            // Input stays locked from here until OnExit. The self-talk runs as a coroutine so it
            // can wait between its steps.
            Common.StartCoroutine(SelfTalk());
        }

        public override void OnExit()
        {
            Common.UnlockInput();

            // Turns the background off when the state is left.
            Common.SetBackground(false);
            Common.ShowSystemMessage();
        }

        public override void OnUpdate()
        {
            // Reapplied on every update: the level shows as 250, the HP, MP and EXP values and
            // combat objects are hidden, the quest icon and dialog close button are hidden, and
            // system messages and warps stay hidden.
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
            // Finishing the dialog starts the letterbox exit, which pairs with the ShowLetterBox
            // call in SelfTalk.
            Common.StartCoroutine(ExitFx());
        }

        public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
        {
        }

        public override void OnContactNPC()
        {
        }

        /// <summary>
        /// Waits one second after the letterbox appears before opening the self-dialog.
        /// </summary>
        private IEnumerator SelfTalk()
        {
            Common.ShowLetterBox();
            yield return new WaitForSeconds(1.0f);
            Common.TalkSelf(false);
            yield break;
        }

        /// <summary>
        /// Hides the letterbox, then disables it one second later, so the hide runs before the
        /// letterbox is turned off.
        /// </summary>
        private IEnumerator ExitFx()
        {
            Common.HideLetterBox();
            yield return new WaitForSeconds(1.0f);
            Common.DisableLetterBox();
            yield break;
        }
    }
}
