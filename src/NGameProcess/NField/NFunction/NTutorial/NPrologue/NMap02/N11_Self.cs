/*
 * Plays the self-talk that follows the skill tutorial once task Tutorial05, sub 2, is complete in
 * the same world. OnEntry shows a fixed set of main-UI parts and starts a coroutine that calls
 * TalkSelf(true) after one second. OnUpdate keeps the quest icon, the dialog close button, the
 * vertical menu and the warps hidden. The state finishes once the task is passed, but not while a
 * quest reward popup is showing. OnExit shows the success effect, and completing the dialog
 * records a funnel event.
 */
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NTapjoy;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap02
{
    public class N11_Self : State
    {
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        public N11_Self()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial05", 2);
            if (null == this.task)
            {
                return false;
            }
            this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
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
            if (false == Common.CheckRaceType(Common.Adventurer))
            {
                return true;
            }
            // The reward popup check comes before the pass check, so a passed task still waits
            // until the popup is gone.
            if (true == Common.CheckActiveQuestRewardPopup())
            {
                return false;
            }
            if (true == Common.CheckQuestPass(this.task))
            {
                return true;
            }
            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();

            Common.ShowMainUIStatus();
            Common.ShowMainUIJump();
            Common.ShowMainUIAttack();
            Common.ShowMainUISkill();
            Common.ShowMainUIMenuBag();
            Common.ShowMainUIMenuSkill();
            Common.ShowMainUIPotion();
            
            Common.StartCoroutine(TalkSelf());
        }
        
        public override void OnExit()
        {
            Common.ShowSuccess();
        }

        public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
            UserFunnel.TrackEvent(UserFunnel.TUTORIAL_02_05_COMPLETE);
        }

        public override void OnUpdate()
        {
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();
            Common.HideMainUIMenuVertical();
            Common.HideAllWarp();
        }

        IEnumerator TalkSelf()
        {
            // TalkSelf runs one second after entry, not in the same frame as the UI changes.
            yield return new WaitForSeconds(1.0f);
            Common.TalkSelf(true);
            yield break;
        }
    }
}
