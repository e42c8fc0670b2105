/*
 * Points the player toward the warp out of the start world once task Tutorial05, sub 2, is passed,
 * and ends when the player has left that world. Build resolves both worlds and the NPC dummy, and
 * fails if any of them is missing. OnEntry shows the movement controls, four arrows and all warps.
 * OnUpdate keeps the arrows visible, fades out the NPC once its agent exists, and switches the
 * hint between moving to the warp and using it, depending on whether the PC is at a warpgate.
 * OnExit removes the arrows and the notice.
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
    public class N12_Warp : State
    {
        /// <summary>
        /// triggerHide makes the NPC fade start only once. triggerWarpNotify remembers which hint
        /// is showing, so the text changes only when the PC steps on or off a gate and not on every
        /// update.
        /// </summary>
        bool triggerHide;
        bool triggerWarpNotify;

        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

        public N12_Warp()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial05", 2);
            if (null == this.task)
            {
                return false;
            }
            this.fromWorld = Common.FindWorld("Mapleroad_12Tsnailpark_0");
            if (null == this.fromWorld)
            {
                return false;
            }
            this.toWorld = Common.FindWorld("Mapleroad_03snailhill_3");
            if (null == this.toWorld)
            {
                return false;
            }
            this.dummy = Common.FindDummy("Mapleroad_Mai");
            if (null == this.dummy)
            {
                return false;
            }
            return true;
        }

        public override bool IsActive()
        {
            // The pass check is what keeps the arrows from showing before the task is passed.
            if (false == Common.CheckWorld(this.fromWorld))
            {
                return false;
            }
            // Miniroom을 통해서 Tutorial05-02를 skip한 경우 화살표를 보지 않도록 체크한다.
            if (false == Common.CheckQuestPass(this.task))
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
            // Completion needs both a passed task and the PC being outside the start world, so
            // passing the task alone keeps the arrows up until the warp is taken.
            if ((true == Common.CheckQuestPass(this.task)) && (false == Common.CheckWorld(this.fromWorld)))
            {
                return true;
            }
            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();
            Common.ShowMainUISkill();
            Common.ShowMainUIAttack();
            Common.ShowMainUIMenuBag();
            Common.ShowMainUIMenuSkill();
            Common.ShowMainUIPotion();
            // Four arrows are placed on one row, 250 apart on x.
            Common.CreateArrow(350, 350, 270);
            Common.CreateArrow(600, 350, 270);
            Common.CreateArrow(850, 350, 270);
            Common.CreateArrow(1100, 350, 270);
            Common.ShowAllWarp();
            Common.NotifySimpleText("UITutorialUI_MoveToWarp");
        }

        public override void OnExit()
        {
            Common.DeleteAllArrow();
            Common.ClearNotify();
        }

        public override void OnUpdate()
        {
            if (false == this.triggerHide)
            {
                // The agent may not exist when the state starts, so the lookup is retried on each
                // update until it returns one. Then the fade coroutine starts, and the flag stops
                // further lookups.
                NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
                if (null != npcAgent)
                {
                    this.triggerHide = true;
                    Common.StartCoroutine(HideNpc());
                }
            }

            Common.UpdateArrowVisible(true);
            Common.HideSelfQuestIcon();
            Common.HideQuestDialogCloseButton();
            Common.HideMainUIMenuVertical();

            Field scene = NGameObject.NObject.Static.Instance.Field;
            // Example: stepping onto a gate makes warpgate non-null, sets the flag and shows
            // UseWarp once. Stepping off clears the flag and shows MoveToWarp once.
            if (null != scene.PC.warpgate)
            {
                if (false == this.triggerWarpNotify)
                {
                    this.triggerWarpNotify = true;
                    Common.NotifySimpleText("UITutorialUI_UseWarp");
                }
            }
            else
            {
                if (true == this.triggerWarpNotify)
                {
                    this.triggerWarpNotify = false;
                    Common.NotifySimpleText("UITutorialUI_MoveToWarp");
                }
            }
        }

        IEnumerator HideNpc()
        {
            yield return new WaitForSeconds(1.0f);
            // The agent is looked up again after the one-second wait and hidden only if it is
            // still there.
            NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
            if (null != npcAgent)
            {
                Common.HideAgent(npcAgent.LogicAgent, 0.7f);
            }
            yield break;
        }
    }
}
