/*
 * Turns mini dungeon events into changes on two screens: the entry popup and the in-dungeon
 * screen. Each screen is loaded once, and the event's values are written onto its wrapper. Because
 * the load callbacks read those values back, an enter, revive or result that arrives before the
 * load finishes still shows. Per-event updates such as counters, buffs and the timer go through
 * DungeonControl and are dropped until the screen has loaded. The countdown is a NewRemainTimer
 * component on the Info object. StopRemainTimer destroys it before a new one starts, on the result
 * and on a stop notice.
 */
using System.Collections.Generic;

using NObject = NGameObject.NObject;
using MiniDungeon = NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon;
using ETab = NGameObject.NControl.NMiniDungeon.NewResultPopup.ETab;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives mini dungeon events: the entry popup (Field.NewMiniDungeonPopup), the in-dungeon
    /// screen (Field.NewMiniDungeon) with its timer, counters, revive and result popups.
    /// </summary>
    internal class GameMiniDungeon : Logic.NEvent.IGameMiniDungeon
    {
        public GameMiniDungeon()
        {

        }

        /// <summary>
        /// The in-dungeon control once it has loaded, else null.
        /// </summary>
        private static NGameObject.NControl.NewMiniDungeon DungeonControl()
        {
            // Returns null when there is no field, no wrapper, or a wrapper whose control has not
            // loaded.
            var field = NObject.Static.Instance.Field;
            if (null == field || null == field.NewMiniDungeon)
                return null;
            return field.NewMiniDungeon.Control;
        }

        public void OnEnterError(uint errorCode)
        {
            NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(errorCode);
        }

        /// <summary>
        /// The enter reply (playTime false) closes the entry popup; the world move into the dungeon
        /// follows. In the dungeon world (playTime true) the dungeon screen is loaded once; the
        /// flags wait on the wrapper until the load completes.
        /// </summary>
        public void OnEnter(bool playTime, bool openRevivePopup)
        {
            // The entry popup closes on every enter reply, before the playTime check.
            MiniDungeon.OnNewMiniDungeonPopupClose();
            if (false == playTime)
                return;

            var field = NObject.Static.Instance.Field;
            // The screen is loaded once. A repeated enter while it exists changes nothing,
            // including its flags.
            if (null != field.NewMiniDungeon)
                return;

            field.NewMiniDungeon = NGameProcess.NField.NFunction.NResource.NUI.Loader<NObject.NField.NControl.NewMiniDungeon>.Load(LoadCompleteMiniDungeon);
            field.NewMiniDungeon.PlayTime = playTime;
            field.NewMiniDungeon.OpenRevivePopup = openRevivePopup;
        }

        private void LoadCompleteMiniDungeon(NObject.NField.NControl.NewMiniDungeon objectControl)
        {
            var field = NObject.Static.Instance.Field;
            // The callback expects to belong to the wrapper that is currently stored.
            Swift.Infra.Trace.Assert(objectControl == field.NewMiniDungeon);

            MiniDungeon.OnNewMiniDungeonOpen();

            var user = Logic.Static.Entity.User;
            // The countdown starts only for a play-time entry with seconds left. A remaining time
            // of 0 starts no timer.
            if (objectControl.PlayTime && 0 < user.Property.MiniDungeon.RemainSec)
                OnPlayTimeStart(user.Property.MiniDungeon.RemainSec);

            if (objectControl.OpenRevivePopup)
            {
                objectControl.Control.RevivePopup.Open();
                // The revive popup is pushed on the control stack after opening.
                NGameObject.NControl.StackControl.Push(objectControl.Control.RevivePopup);
            }

            // A result that came while loading is shown now.
            if (objectControl.ResultOpen)
                OnResult();
        }

        /// <summary>
        /// open true shows the info popup for a new run, false the continue popup. The values wait
        /// on the wrapper, which the popup's setters read.
        /// </summary>
        public void OnOpen(bool open, int initRemainMin, int monsterSetFlyIndex, int remainSec, int remainTicket)
        {
            var field = NObject.Static.Instance.Field;
            // With the popup wrapper already present, only its values change. It reopens at once
            // if loaded; otherwise its load callback uses the new values.
            if (null != field.NewMiniDungeonPopup)
            {
                field.NewMiniDungeonPopup.Open = open;
                field.NewMiniDungeonPopup.InitRemainTime = initRemainMin;
                field.NewMiniDungeonPopup.MonsterSetFlyIndex = monsterSetFlyIndex;
                // While the popup is still loading, LoadCompleteMiniDungeonPopup opens it with the
                // stored Open value.
                if (null != field.NewMiniDungeonPopup.Control)
                    MiniDungeon.OnMiniDungeonPopupOpen(open);
                return;
            }

            // On the first open the popup is loaded and its values stored for the callback.
            field.NewMiniDungeonPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NObject.NField.NControl.NewMiniDungeonPopup>.Load(LoadCompleteMiniDungeonPopup);
            field.NewMiniDungeonPopup.Open = open;
            field.NewMiniDungeonPopup.InitRemainTime = initRemainMin;
            field.NewMiniDungeonPopup.MonsterSetFlyIndex = monsterSetFlyIndex;
        }

        private void LoadCompleteMiniDungeonPopup(NObject.NField.NControl.NewMiniDungeonPopup objectControl)
        {
            var field = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.NewMiniDungeonPopup);

            var control = objectControl.Control;
            var infoPopup = control.InfoPopup;
            // Every button of the info, buy confirm, not-enough and continue popups gets a fresh
            // handler before the popup opens.
            infoPopup.Info.BtnClose.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NInfo.NewClose();
            infoPopup.Info.BtnBuyCash.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NInfo.BuyCash();
            infoPopup.Ticket.BtnEnter.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NInfo.NewEnter();
            infoPopup.BuyConfirmPopup.BtnCancel.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NBuyConfirmPopup.NewCancel();
            infoPopup.BuyConfirmPopup.BtnConfirm.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NBuyConfirmPopup.NewConfirm();
            infoPopup.CashNotEnoughPopup.BtnCancel.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NCashNotEnoughPopup.NewCancel();
            infoPopup.CashNotEnoughPopup.BtnConfirm.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NCashNotEnoughPopup.NewConfirm();
            infoPopup.TicketNotEnoughPopup.BtnCancel.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NTicketNotEnoughPopup.NewCancel();
            infoPopup.TicketNotEnoughPopup.BtnConfirm.Handler = new NControl.NMiniDungeonPopup.NInfoPopup.NTicketNotEnoughPopup.NewConfirm();
            control.ContinuePopup.BtnCancel.Handler = new NControl.NMiniDungeonPopup.NContinuePopup.NewCancel();
            control.ContinuePopup.BtnConfirm.Handler = new NControl.NMiniDungeonPopup.NContinuePopup.NewConfirm();

            MiniDungeon.OnMiniDungeonPopupOpen(objectControl.Open);
        }

        /// <summary>
        /// Starts the countdown of the in-dungeon screen from remainSec; a running one is replaced.
        /// </summary>
        public void OnPlayTimeStart(int remainSec)
        {
            var control = DungeonControl();
            if (null == control)
                return;

            // Any running countdown is destroyed first, so two timers never count on one screen.
            StopRemainTimer(control);
            var remainTimer = new NGameObject.NControl.NMiniDungeon.NewRemainTimer(remainSec);
            // The timer component is combined onto the Info object, and its reference is kept on
            // Info so StopRemainTimer can find it.
            NBase.ALogicObjectComponent2<NGameObject.NControl.NMiniDungeon.NewRemainTimer>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NUI.NMiniDungeon.NewRemainTimer>(control.Info.gameObject, remainTimer, null);
            control.Info.RemainTimer = remainTimer;
            // The wrapper exists here because DungeonControl returned a control.
            NObject.Static.Instance.Field.NewMiniDungeon.PlayTime = true;
        }

        public void OnGainExp(int remainSec, int totalGainExp)
        {
            var control = DungeonControl();
            if (null == control)
                return;
            // Only the running total is shown. The label is replaced, not added to.
            control.Info.TextGainExp.SetText(totalGainExp);
        }

        public void OnGainMoney(int remainSec, int totalGainMoney)
        {
            var control = DungeonControl();
            if (null == control)
                return;
            // Shows the running money total, under the same rule as the experience.
            control.Info.TextGainMoney.SetText(totalGainMoney);
        }

        public void OnKillMonsterCount(int remainSec, int totalKillMonsterCount)
        {
            var control = DungeonControl();
            if (null == control)
                return;
            // Shows the running kill total, under the same rule as the experience.
            control.Info.TextKillCount.SetText(totalKillMonsterCount);
        }

        /// <summary>
        /// Stops the countdown and opens the result popup on its current-run tab. Before the screen
        /// has loaded, the load callback shows it.
        /// </summary>
        public void OnResult()
        {
            var field = NObject.Static.Instance.Field;
            if (null == field.NewMiniDungeon)
                return;

            // ResultOpen is set before the control check, so a result that comes during loading is
            // shown by LoadCompleteMiniDungeon.
            field.NewMiniDungeon.ResultOpen = true;
            var control = field.NewMiniDungeon.Control;
            if (null == control)
                return;

            StopRemainTimer(control);
            MiniDungeon.OnNewResult();
            // The tab state, the tab button and the shown group are all set to Current.
            control.ResultPopup.eTabType = ETab.Current;
            control.ResultPopup.Tab.Change((int)ETab.Current);
            OnResultPopupChangeTab(ETab.Current);
        }

        public void OnRevivePopupClose()
        {
            MiniDungeon.OnMiniDungeonRevivePopupClose();
        }

        /// <summary>
        /// Fills the result popup: the current tab from this run's collection, the best tab from
        /// the best score of each record's play time type.
        /// </summary>
        public void OnResultPopupChangeTab(ETab tabType)
        {
            var control = DungeonControl();
            if (null == control)
                return;

            var resultPopup = control.ResultPopup;
            var miniDungeon = Logic.Static.Entity.User.Property.MiniDungeon;
            // Only the group of the chosen tab is active.
            resultPopup.CurrentGroup.SetActive(ETab.Current == tabType);
            resultPopup.BestGroup.SetActive(ETab.Best == tabType);

            if (ETab.Current == tabType)
            {
                var collection = miniDungeon.collection;
                int killCount = 0;
                // Sums the kills over every entry in CountTree. Example: entries with counts 3 and
                // 5 give 8.
                foreach (var pair in collection.CountTree)
                    killCount += pair.Value;

                resultPopup.TextKillCount.SetText(killCount);
                // Experience and money include their buff parts: 100 base plus 20 buff shows 120.
                resultPopup.TextExp.SetText(collection.Exp + collection.ExpBuff);
                resultPopup.TextMoney.SetText(collection.Money + collection.MoneyBuff);
                resultPopup.TextDamage.SetText(collection.TotalDamage);
                resultPopup.TextDeadCount.SetText(collection.DeadCount);

                // Item sets are numbered by slot; a slot without items is hidden.
                for (int i = 0; i < resultPopup.ItemCountList.Count; ++i)
                {
                    int count;
                    // A slot missing from ItemCountTree has its icon hidden and count 0 written to
                    // its label.
                    bool has = collection.ItemCountTree.TryGetValue((byte)i, out count);
                    resultPopup.ItemIconList[i].SetActive(has);
                    resultPopup.ItemCountList[i].SetText(count);
                }
                return;
            }

            foreach (var record in resultPopup.BestRecordList)
            {
                Logic.NFeature.NProperty.MiniDungeon.BestScore best;
                // A play time type without a record shows a freshly constructed BestScore.
                if (false == miniDungeon.BestScoreTree.TryGetValue(record.TypeSecond, out best))
                    best = new Logic.NFeature.NProperty.MiniDungeon.BestScore();

                record.TextBestKillCount.SetText(best.MonsterKillCount);
                record.TextBestExp.SetText(best.Experience + best.BuffExperience);
                record.TextBestMoney.SetText(best.Money + best.BuffMoney);
                record.TextBestDamage.SetText(best.TotalDamage);
            }
        }

        /// <summary>
        /// The countdown stops; the screen shows the remaining time the notice stored.
        /// </summary>
        public void OnStopTimer()
        {
            var control = DungeonControl();
            if (null == control)
                return;

            StopRemainTimer(control);
            int remainSec = Logic.Static.Entity.User.Property.MiniDungeon.RemainSec;
            // Example: 125 seconds shows 2 minutes and 05 seconds; the seconds are padded to two
            // digits.
            control.Info.TextRemainMin.SetText(string.Format("{0}", remainSec / 60));
            control.Info.TextRemainSec.SetText(string.Format("{0:0#}", remainSec % 60));
        }

        /// <summary>
        /// The bought buffs join the held buffs, which the side panel and the screen's icons show.
        /// </summary>
        public void OnInGameBuyBuff(List<ushort> buffIndexList)
        {
            var held = Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList;
            foreach (ushort index in buffIndexList)
            {
                var flyweight = Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.BinaryContainer.SearchIndex(index);
                // Unknown indices and buffs already held are skipped, so buying the same buff
                // twice adds it once.
                if (null != flyweight && false == held.Contains(flyweight))
                    held.Add(flyweight);
            }

            // The side panel is updated even when the dungeon screen has not loaded.
            NGameProcess.NField.NFunction.NUI.NMainInterface.MiniDungeonPanel.UpdatePanel();

            var control = DungeonControl();
            if (null == control)
                return;

            for (int i = 0; i < control.Info.BuffList.Count; ++i)
            {
                // The icons follow the order of the held list. With 2 buffs and 4 slots, slots 0
                // and 1 show and slots 2 and 3 are hidden; buffs beyond the slot count are not
                // shown.
                bool has = i < held.Count;
                control.Info.BuffList[i].gameObject.SetActive(has);
                if (has)
                    control.Info.BuffList[i].SetSprite((held[i].pair as ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight).SmallIconName);
            }
        }

        public void OnInGameBuyBuffError(uint errorCode)
        {
            NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(errorCode);
        }

        /// <summary>
        /// Destroying the timer's object takes it out of the logic component manager.
        /// </summary>
        private static void StopRemainTimer(NGameObject.NControl.NewMiniDungeon control)
        {
            if (null == control.Info.RemainTimer)
                return;

            // The timer reference is cleared even when its object is already gone.
            if (null != control.Info.RemainTimer.GameObject)
                UnityEngine.Object.Destroy(control.Info.RemainTimer.GameObject);
            control.Info.RemainTimer = null;
        }
    }
}
