/*
 * Plays the second Aran camp self-talk once task TutorialAran01, sub 2, is complete in the same
 * world. It uses the same fake gear, level and hidden HUD values as the first Aran step. OnEntry
 * locks input and starts SelfTalk, which shows the letterbox and talks after one second.
 * Completing the dialog starts ExitFx, which hides the letterbox, waits a second and disables it.
 * The state ends for non-Aran characters, when the task is passed, or when the next task is
 * complete; OnExit unlocks input, turns the background off and shows system messages again.
 */
using System.Collections;
using Logic;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NTapjoy;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap01
{
    class N02_Self : State
    {
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

        public N02_Self()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("TutorialAran01", 2);
            if (null == this.task)
            {
                return false;
            }
            this.world = Common.FindWorld("Rien_21WoundedSoldierCamp_0");
            if (null == this.world)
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
            if (false == Common.CheckQuestComplete(this.task))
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
            if (true == Common.CheckQuestPass(this.task))
            {
                return true;
            }
            // The next task being complete also ends the state, as in the first Aran step.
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
        }

        public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
        }

        public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
            // ExitFx starts from the completion callback, so the letterbox closes after the dialog
            // is completed, not when the state exits.
            Common.StartCoroutine(ExitFx());
        }

        public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
        {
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

        IEnumerator ExitFx()
        {
            Common.HideLetterBox();
            yield return new WaitForSeconds(1.0f);
            
            // The letterbox is hidden first and disabled only one second later.
            Common.DisableLetterBox();
            yield break;
        }
    }
}
