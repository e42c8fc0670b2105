/*
 * Opens the Aran prologue with a self-talk in the camp world while task TutorialAran01, sub 1, is
 * started, and lets the player refuse the page to skip the prologue. OnEntry applies the fake Aran
 * gear, hides the UI, locks input and starts SelfTalk. OnUpdate repeats FakeLevel(250) and keeps
 * the HP, MP and EXP values, combat objects, quest icon, system messages and warps hidden.
 * Refusing the matching page sends a skip request and sets skipPending, which holds IsComplete
 * false until OnSkipTutorial clears it. The state ends for non-Aran characters, when the task is
 * passed, or when the next task is complete.
 */
using System.Collections;
using Logic.NPerform.NGame.NQuest;
using static Logic.Static;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using UnityEngine;
using Swift.Infra;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap01
{
    class N01_Self : State
    {
        /// <summary>
        /// True from the moment a skip request is sent until OnSkipTutorial reports back.
        /// </summary>
        bool skipPending;

        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight skip;

        public N01_Self()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("TutorialAran01", 1);
            if (null == this.task)
            {
                return false;
            }
            this.world = Common.FindWorld("Rien_21WoundedSoldierCamp_0");
            if (null == this.world)
            {
                return false;
            }
            this.skip = Common.FindSkip("Skip_PrologueAran");
            if (null == this.skip)
            {
                return false;
            }
            return true;
        }

        public override bool IsActive()
        {
            if (false == Common.CheckWorld(this.world))
            {
                return false;
            }
            if (false == Common.CheckQuestStart(this.task))
            {
                return false;
            }
            return true;
        }

        public override bool IsComplete()
        {
            if (false == Common.CheckRaceType(Common.Aran))
            {
                return true;
            }
            // skippending 일경우는 state는 complete되지않아야하지만 completepass는 될수있다.
            if (true == this.skipPending)
            {
                return false;
            }
            if (true == Common.CheckQuestPass(this.task))
            {
                return true;
            }
            // The next task being complete also ends the state, so it does not linger once the
            // flow has moved on.
            if (true == Common.CheckQuestComplete(this.task.NextTask))
            {
                return true;
            }
            return false;
        }

        public override void OnEntry()
        {
            // 튜토리얼을 해야하는 유저는 아란장비를 착용하고 있지 않고
            // 다른 진영 유저가 아니므로 아란 시작장비를 가짜로 적용한다.
            Common.FakeSuitItemAran();
            Common.HideMainUI();
            Common.LockInput();
            Common.StartCoroutine(SelfTalk());
        }

        public override void OnExit()
        {
            Common.UnlockInput();
            // Undoes the entry lock, turns the background off and brings back the system messages
            // that OnUpdate kept hiding.
            Common.SetBackground(false);
            Common.ShowSystemMessage();
        }

        public override void OnUpdate()
        {
            // These calls repeat on every update, so the faked level and hidden values stay in
            // place for as long as the state runs.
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

        public override void OnSelectNext(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSelectRefuse(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
            // A refusal counts only when both the quest index and the sub index of the page match
            // this task, and only when a channel exists. Any other page, or no channel, is
            // ignored.
            if (this.task.Quest.QuestIndex != page.Task.QuestIndex)
            {
                return;
            }
            if (this.task.SubIndex != page.Task.SubIndex)
            {
                return;
            }
            if (null == Entity.Channel)
            {
                return;
            }
            // The flag is set before the request is sent, so IsComplete returns false from the
            // moment of the refusal.
            this.skipPending = true;
            Common.QA_TutorialSkip(this.skip.Index.Value);
        }

        public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
        {
            // Expects the reported skip to be the one this state requested, then clears
            // skipPending so the pass checks in IsComplete can run again.
            Trace.Assert(this.skip == flyweight);
            this.skipPending = false;
        }

        public override void OnContactNPC()
        {
        }

        IEnumerator SelfTalk()
        {
            Common.ShowLetterBox();
            yield return new WaitForSeconds(1.0f);

            Common.TalkSelf(false);
            yield break;
        }
    }
}
