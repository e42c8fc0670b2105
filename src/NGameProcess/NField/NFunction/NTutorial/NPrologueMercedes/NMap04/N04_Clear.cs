/*
 * Closes the Mercedes prologue on the first step of TutorialMercedes12. Build resolves that task,
 * the first step of TutorialMercedes11, a world, a place and the two tutorial potion items, and
 * fails if any is missing. The state becomes active once the task has started, unless the
 * TutorialMercedes11 step is still in process. OnEntry locks input and runs Warp, which waits half
 * a second, fills empty quick slots and sends CQ_Self. OnExit restores the normal level display
 * and UI, opens the event popups and closes the tutorial.
 */
using System.Collections;
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap04
{
    class N04_Clear : State
    {
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight skipTask;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight skipWorld;
        Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;
        /// <summary>
        /// Both potions are looked up by item code in the item table. Only their Index is used, as
        /// the items sent to quick slots 0 and 1.
        /// </summary>
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;

        bool triggerEffect = false;

        public override bool Build()
        {
            this.task = Common.FindTask("TutorialMercedes12", 1);

            if (this.task == null)
                return false;

            this.skipTask = Common.FindTask("TutorialMercedes11", 1);

            if (this.skipTask == null)
                return false;

            this.skipWorld = Common.FindWorld("Fairyforest_05KingsSeat_0");

            if (this.skipWorld == null)
                return false;

            this.place = Common.FindPlace("Fairyforest_05KingsSeat_0_P01");

            if (this.place == null)
                return false;

            this.potionHP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");

            if (this.potionHP == null)
                return false;

            this.potionMP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");

            if (this.potionMP == null)
                return false;

            return true;
        }

        public override bool IsActive()
        {
            // A TutorialMercedes11 step that is still in process blocks this state, even when its
            // own task has started.
            if (Common.CheckQuestProcess(this.skipTask))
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

            return false;
        }

        public override void OnEntry()
        {
            Common.HideSystemMessage();

            Common.HideMainUI();
            Common.LockInput();
            Common.StartCoroutine(Warp());
        }

        public override void OnExit()
        {
            // The displayed level goes from the 250 used during the prologue to 3, and the stat
            // values and combat objects are shown again before the main UI returns.
            Common.FakeLevel(3);
            Common.ShowHpValue(true);
            Common.ShowMpValue(true);
            Common.ShowExpValue(true);
            Common.ShowCombatObject(true);
            Common.UnlockInput();

            Common.ShowMainUI();
            Common.RefreshAllQuestIcon();
            Common.SetActiveQuestAlarm();

            Common.DeleteAllEffect();
            Common.ShowSystemMessage();

            // Event.
            AttendentMonth.Open(false);
            AttendanceNewSemester.Open(false);
            AttendentNew.Open(false);
            NGameProcess.NStatic.NFunction.EventPackage.Update();
            NGameProcess.NStatic.NFunction.FirstPackagePopup.Update(true);
            // Closing the tutorial is the last step, after the UI is restored and the event popups
            // and packages are handled.
            Tutorial.Close();
        }

        /// <summary>
        /// Unlike the other prologue states, no fake level or stat hiding is reapplied here; only
        /// the quest icon, dialog close button, system messages and warps are kept hidden.
        /// </summary>
        public override void OnUpdate()
        {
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

        private IEnumerator Warp()
        {
            // Waits half a second before touching the quick slots and reporting the task.
            yield return new WaitForSeconds(0.5f);

            // Quick slot setup is skipped when there is no channel, but the task is still reported
            // below.
            if (Logic.Static.Entity.Channel != null)
            {
                // The item tree uses byte keys, hence the casts. The HP potion goes to slot 0 and
                // the MP potion to slot 1 only when those slots are empty, so items already placed
                // there are kept.
                if (!Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey((byte)0))
                    Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, this.potionHP.Index);

                if (!Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey((byte)1))
                    Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, this.potionMP.Index);

                // Runs only when no skill is on the quick slot. The first skill met in the deck
                // whose Active is not Null is sent to skill slot 1, and the loop stops after that
                // one.
                if (Logic.Static.Entity.User.QuickSlot.SkillTree.Count == 0)
                {
                    foreach (System.Collections.Generic.KeyValuePair<uint, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> skillPair in Logic.Static.Entity.User.SkillDeck.SkillTree)
                    {
                        if (skillPair.Value.Active.Null)
                            continue;

                        Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send(1, skillPair.Value.Index);
                        break;
                    }
                }
            }

            // Reported after the quick slot requests, whether or not they were sent.
            Common.CQ_Self(this.task);
            yield break;
        }
    }
}
