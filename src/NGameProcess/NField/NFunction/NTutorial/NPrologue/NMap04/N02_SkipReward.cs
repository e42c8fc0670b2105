/*
 * Holds the flow while the reward and level-up effects play out after task Tutorial07, sub 2,
 * completes. Build resolves two tasks, the world and two potion items, and fails if any of them is
 * missing. OnEntry hides the UI, locks input and starts SelfTalk. OnUpdate starts EquipEffect once
 * the task is passed. IsComplete stays false while pendingEffect is set or a reward popup is open,
 * and then becomes true once either task is passed. pendingEffect is shared by both coroutines:
 * EquipEffect sets it while it runs and clears it at its end, and SelfTalk sets it if EquipEffect
 * has not started yet.
 */
using System.Collections;
using System.Collections.Generic;
using Logic;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NTapjoy;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap04
{
    public class N02_SkipReward : State
    {
        /// <summary>
        /// triggerEffect makes EquipEffect start only once. pendingEffect holds completion back
        /// while effects are still expected.
        /// </summary>
        bool triggerEffect;
        bool pendingEffect;

        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight finishTask;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;

        public N02_SkipReward()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial07", 2);
            if (null == this.task)
            {
                return false;
            }
            this.finishTask = Common.FindTask("Tutorial08", 1);
            if (null == this.finishTask)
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
            // pendingEffect is checked first, so a passed task does not end the state in the
            // middle of the effects.
            if (true == this.pendingEffect)
            {
                return false;
            }
            if (true == Common.CheckActiveQuestRewardPopup())
            {
                return false;
            }
            if (true == Common.CheckQuestPass(this.task))
            {
                return true;
            }
            // Passing finishTask also ends the state, even if this task's own pass check failed.
            if (true == Common.CheckQuestPass(this.finishTask))
            {
                return true;
            }
            return false;
        }

        public override void OnEntry()
        {
            Common.HideMainUI();
            Common.LockInput();
            Common.StartCoroutine(SelfTalk());
        }

        public override void OnExit()
        {
            Common.UnlockInput();
            Common.DeleteAllEffect();
        }

        public override void OnUpdate()
        {
            Common.HideSelfQuestIcon();
            Common.HideAllQuestIcon();
            Common.HideQuestDialogCloseButton();

            if (false == this.triggerEffect)
            {
                if (true == Common.CheckQuestPass(this.task))
                {
                    this.triggerEffect = true;
                    Common.StartCoroutine(EquipEffect());
                }
            }
        }

        public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
        {
            UserFunnel.TrackEvent(UserFunnel.TUTORIAL_03_01_COMPLETE);
        }

        IEnumerator SelfTalk()
        {
            yield return new WaitForSeconds(2.0f);
            Common.TalkSelf(true);
            // Only EquipEffect clears the flag. If SelfTalk gets here first, the state stays open
            // until the task is passed and the whole effect sequence has run.
            if (false == this.triggerEffect)
            {
                this.pendingEffect = true;
            }
            yield break;
        }

        IEnumerator EquipEffect()
        {
            Field scene = NGameObject.NObject.Static.Instance.Field;
            // The flag is raised before the first wait, so IsComplete cannot pass during the
            // delay.
            this.pendingEffect = true;
            yield return new WaitForSeconds(1.0f);

            // Each of the four waiting loops gives up once accum, summed from frame times, exceeds
            // 5 seconds, and accum is reset between the loops. The worst case is therefore 1 + 4 ×
            // 5 = 21 seconds, plus the wait for the level-up to load, which has no limit.
            float accum = 0.0f;
            float accumLimit = 5.0f;
            // With no level-up object on the PC, all waiting is skipped and the flag clears after
            // one second.
            if (null != scene.PC.LevelUp)
            {
                while (false == scene.PC.LevelUp.Completed)
                {
                    yield return null;
                }

                // If the LevelUp HUD component is not found among the loaded object's children,
                // the four waits are skipped.
                NGameObject.NObject.NField.NHud.LevelUp control = scene.PC.LevelUp.Value.GetComponentInChildren<NGameObject.NObject.NField.NHud.LevelUp>();
                if (null != control)
                {
                    while (true)
                    {
                        // First waits while the level-up effect object exists and is active.
                        if (null == control.LevelUpEffectObject)
                        {
                            break;
                        }
                        if (false == control.LevelUpEffectObject.activeSelf)
                        {
                            break;
                        }
                        accum += Time.deltaTime;
                        if (accumLimit < accum)
                        {
                            break;
                        }
                        yield return null;
                    }
                    accum = 0.0f;

                    while (true)
                    {
                        // Then waits while the open-skill effect object exists and is active.
                        if (null == control.OpenSkillEffectObject)
                        {
                            break;
                        }
                        if (false == control.OpenSkillEffectObject.activeSelf)
                        {
                            break;
                        }
                        accum += Time.deltaTime;
                        if (accumLimit < accum)
                        {
                            break;
                        }
                        yield return null;
                    }
                    accum = 0.0f;

                    // Then waits while the shared open-skill icon list still has entries.
                    while (0 < NGameObject.NObject.NField.NHud.LevelUp.OpenSkillIconList.Count)
                    {
                        accum += Time.deltaTime;
                        if (accumLimit < accum)
                        {
                            break;
                        }
                        yield return null;
                    }
                    accum = 0.0f;

                    // Last, waits while the notify HUD still holds entries.
                    while (0 < scene.NotifyHudManager.GetCount())
                    {
                        accum += Time.deltaTime;
                        if (accumLimit < accum)
                        {
                            break;
                        }
                        yield return null;
                    }
                }
            }

            this.pendingEffect = false;

            yield break;
        }
    }
}
