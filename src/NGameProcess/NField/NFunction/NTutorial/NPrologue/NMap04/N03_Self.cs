/*
 * Runs the final prologue self-talk for task Tutorial08, sub 1, and then the exit sequence into
 * normal play. OnEntry locks input, sets pending and starts SelfTalk, which shows the letterbox
 * and talks. Once the task is passed, OnUpdate starts HideLetterBox a single time. That sequence
 * plays effects, equips wearable items, fills empty quick slots and clears pending at its end, and
 * only then can IsComplete return true. OnExit restores the UI, quest icons and alarm, calls the
 * attendance and package popup openers, and closes the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using Logic;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NTapjoy;
using UIBase.NComponent;
using UnityEngine;
using Logic.NPerform.NGame.NItem;
using Logic.NPerform.NGame.NSkill;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap04
{
    using static Logic.Static;
    public class N03_Self : State
    {
        /// <summary>
        /// pending is true from entry until HideLetterBox finishes, which keeps IsComplete false
        /// through the whole exit sequence. trigger makes that sequence start only once.
        /// </summary>
        bool pending;
        bool trigger;

        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight skipTask;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;

        public N03_Self()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial08", 1);
            if (null == this.task)
            {
                return false;
            }
            this.skipTask = Common.FindTask("Tutorial07", 1);
            if (null == this.skipTask)
            {
                return false;
            }
            this.world = Common.FindWorld("Mapleroad_03snailhill_3");
            if (null == this.world)
            {
                return false;
            }
            this.potionHP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
            if (null == this.potionHP)
            {
                return false;
            }
            this.potionMP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
            if (null == this.potionMP)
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
            // skip reward 시점에서 task8이 나오는 것을 방지하기 위함
            if (true == Common.CheckQuestProcess(skipTask))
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
            if (false == Common.CheckRaceType(Common.Adventurer))
            {
                return true;
            }
            if (true == this.pending)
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
            Common.LockInput();
            // pending is set before the coroutine starts, so no completion check can pass between
            // entry and the first talk.
            this.pending = true;
            Common.StartCoroutine(SelfTalk());
        }
        
        public override void OnExit()
        {
            Common.UnlockInput();
            Common.ShowMainUI();
            Common.RefreshAllQuestIcon();
            Common.SetActiveQuestAlarm();
            Common.DeleteAllEffect();

            // These opener calls come after input is unlocked and the UI is shown, and before the
            // tutorial is closed.
            AttendentMonth.NewOpen(false);
            AttendanceNewSemester.Open(false);
            AttendentNew.Open(false);

            NGameProcess.NStatic.NFunction.EventPackage.Update();
            NGameProcess.NStatic.NFunction.FirstPackagePopup.Update(true);

            Tutorial.Close();
        }
        
        public override void OnUpdate()
        {
            Common.HideSelfQuestIcon();
            Common.HideAllQuestIcon();
            Common.HideQuestDialogCloseButton();

            if (false == this.trigger)
            {
                if (true == Common.CheckQuestPass(this.task))
                {
                    this.trigger = true;
                    Common.StartCoroutine(HideLetterBox());
                }
            }
        }

        public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
            // Accepting the quest page sends two tracking events and changes nothing else.
            AdjustListener.TrackEvent("ADJUST_EVENT_TOKEN", true);
            UserFunnel.TrackEvent(UserFunnel.QUEST_02_01_ACCEPT);
        }

        IEnumerator SelfTalk()
        {
            Field scene = NGameObject.NObject.Static.Instance.Field;
            yield return new WaitForSeconds(1.0f);

            Common.ShowLetterBox();
            yield return new WaitForSeconds(1.0f);
            Common.TalkSelf(false);
            yield break;
        }

        IEnumerator HideLetterBox()
        {
            Field scene = NGameObject.NObject.Static.Instance.Field;
            Common.HideLetterBox();
            yield return new WaitForSeconds(1.0f);

            // tagout effect
            int x = (int)scene.PC.transform.position.x;
            // The effect spot is the PC's position cast to int, with 40 added to y. A PC at
            // (123.7, 50.2) gives (123, 90).
            int y = (int)scene.PC.transform.position.y + 40;
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", x, y, -1, NGameObject.NObject.NField.Layer.PC);
            Common.PlaySound("Sound/UI/Eff_T_RopeStart");
            Common.EquipWearableItems();

            // GameUser가 장착되지 않은 경우 임시 장착한다.
            if (null != Entity.Channel)
            {
                // QuickSlot
                if (false == Entity.User.QuickSlot.ItemTree.ContainsKey(0))
                {
                    Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, this.potionHP.Index);
                }
                if (false == Entity.User.QuickSlot.ItemTree.ContainsKey(1))
                {
                    Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, this.potionMP.Index);
                }
                // skill
                if (0 == Entity.User.QuickSlot.SkillTree.Count)
                {
                    foreach (KeyValuePair<uint, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> pair in Entity.User.SkillDeck.SkillTree)
                    {
                        if (pair.Value.Active.Null)
                        {
                            continue;
                        }
                        Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send(1, pair.Value.Index);
                        break;
                    }
                }
            }

            // From the moment the task is passed, the waits add up to 1 + 0.5 + 1 + 2 = 4.5
            // seconds before pending clears.
            yield return new WaitForSeconds(0.5f);

            // tagout effect
            Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", x, y, -1, NGameObject.NObject.NField.Layer.PC);
            Common.PlaySound("Sound/UI/Eff_T_RopeShine");

            yield return new WaitForSeconds(1.0f);
            Common.ShowClear();
            yield return new WaitForSeconds(2.0f);
            Common.DisableLetterBox();

            this.pending = false;
            yield break;
        }
    }
}
