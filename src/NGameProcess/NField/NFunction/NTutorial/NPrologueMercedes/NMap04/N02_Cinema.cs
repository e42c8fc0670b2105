/*
 * Plays the Mercedes tutorial cinematic in the frozen King's Seat world once CheckQuestComplete
 * holds for the second step of TutorialMercedes10. OnEntry hides messages and the main UI, locks
 * input, opens a black screen effect and then the cinema. When the cinema calls back,
 * PlayCinemaSuccess reports the step with CQ_Self. OnExit unlocks input and shows system messages
 * again. The state ends when the task is passed, the next task is complete, or the character is
 * not Mercedes.
 */
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap04
{
    internal class N02_Cinema : State
    {
        private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

        private bool triggerEffect = false;

        public override bool Build()
        {
            this.task = Common.FindTask("TutorialMercedes10", 2);

            if (this.task == null)
                return false;

            this.world = Common.FindWorld("Fairyforest_03FrozenKingsSeat_0");

            if (this.world == null)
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

            if (Common.CheckQuestPass(this.task))
                return true;

            // Also ends the state when the following step is already complete, so a player past
            // the cinematic does not enter it.
            if (Common.CheckQuestComplete(this.task.NextTask))
                return true;

            return false;
        }

        public override void OnEntry()
        {
            Common.HideSystemMessage();
            Common.HideMainUI();
            Common.LockInput();
            ScreenFx.Open("black");
            // PlayCinemaSuccess is passed in as the callback, so the task is reported only when
            // the cinema calls it, not when it opens. The black screen is opened just before.
            Cinema.Open("MerecedesTutorialCinema", PlayCinemaSuccess);
        }

        public override void OnExit()
        {
            Common.UnlockInput();
            Common.ShowSystemMessage();
        }

        public override void OnUpdate()
        {
            // Reapplied on every update, so the tutorial display and the hidden messages and warps
            // hold while the cinema runs.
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

        /// <summary>
        /// The only place this state reports its task.
        /// </summary>
        private void PlayCinemaSuccess()
        {            
            Common.CQ_Self(this.task);
        }
    }
}
