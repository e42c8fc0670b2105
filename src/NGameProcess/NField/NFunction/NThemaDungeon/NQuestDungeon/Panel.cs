namespace NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon
{
    using System;
    using NPanel = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NPanel;

    /// <summary>
    /// The quest dungeon's in-dungeon panel: the time left (warned near its end), the kill count
    /// and the dialog help message shown for a few seconds. Field.QuestDungeonPanel holds it.
    /// </summary>
    public static class Panel
    {
        /// <summary>
        /// Seconds a dialog help message stays shown.
        /// </summary>
        private const int DIALOG_SHOW_SECOND = 5;

        public static void Open(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight, int modeIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.QuestDungeonPanel)
                return;

            var panel = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel>.Load("QuestDungeonPanel", LoadComplete);
            field.QuestDungeonPanel = panel;
            panel.Flyweight = flyweight;
            panel.ModeIndex = modeIndex;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel objectControl)
        {
            var control = objectControl.Control;
            control.ExitButton.Handler = new NPanel.Exit();
            control.ConfirmButton.Handler = new NPanel.NExitPopup.Confirm();
            control.CancelButton.Handler = new NPanel.NExitPopup.Cancel();
            control.ExitPopup.SetActive(false);
            control.HelpMsg.SetActive(false);
            control.Enable(false);
            ReSetUIValue();
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.QuestDungeonPanel)
                return;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel>.Unload(field.QuestDungeonPanel);
            field.QuestDungeonPanel = null;
        }

        /// <summary>
        /// Shows the end time and kill count the dungeon state holds.
        /// </summary>
        public static void ReSetUIValue()
        {
            var panel = Holder();
            if (null == panel)
                return;

            var questDungeon = Logic.Static.Entity.User.ThemaDungeon.QuestDungeon;
            panel.EndTime = questDungeon.QuestEndTime;
            SetKillCountInfo(string.Format("{0} / {1}", questDungeon.KillMobCurrentCount, questDungeon.KillMobMaxCount));
            UpdateRemainTime(true);
        }

        public static void SetKillCountInfo(string param)
        {
            var panel = Holder();
            if (null != panel)
                panel.Control.KillCount.SetText(param);
        }

        /// <summary>
        /// remainTime is the seconds left from now.
        /// </summary>
        public static void SetRemainTime(int remainTime)
        {
            var panel = Holder();
            if (null == panel)
                return;

            panel.EndTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(remainTime);
            UpdateRemainTime(true);
        }

        /// <summary>
        /// The warning blinks the time left.
        /// </summary>
        public static void SetTimeWarning(bool warning)
        {
            var panel = Holder();
            if (null == panel)
                return;

            panel.IsTimeWarning = warning;
            panel.Control.ColorTweener.enabled = warning;
        }

        /// <summary>
        /// Shows the time left as minutes and seconds, e.g. 75 seconds as "01:15", at most every
        /// half second unless forced.
        /// </summary>
        public static void UpdateRemainTime(bool force)
        {
            var panel = Holder();
            if (null == panel)
                return;

            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            if (false == force && (now - panel.LastUpdateTime).TotalSeconds < NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel.UPDATE_INTERVAL)
                return;

            panel.LastUpdateTime = now;
            int remain = Math.Max(0, (int)Math.Ceiling((panel.EndTime - now).TotalSeconds));
            panel.Control.RemainTime.SetText(string.Format("{0:D2}:{1:D2}", remain / 60, remain % 60));
        }

        /// <summary>
        /// Shows the dungeon's help message of this dialog index for a few seconds.
        /// </summary>
        public static void ShowDialogHelpMsg(int index)
        {
            var panel = Holder();
            if (null == panel)
                return;

            var control = panel.Control;
            control.HelpMsg.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("QuestDungeon_Dialog_" + index));
            control.HelpMsg.SetActive(true);
            control.Tweener.ResetToBeginning();
            control.Tweener.PlayForward();
            panel.CheckDialog = true;
            panel.ShowDialogEndTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(DIALOG_SHOW_SECOND);
        }

        /// <summary>
        /// Hides the help message once its time is over.
        /// </summary>
        public static void UpdateShowDialogHelpMsg()
        {
            var panel = Holder();
            if (null == panel || false == panel.CheckDialog)
                return;

            if (Swift.Infra.Clock.Static.ServerTime.LocalTime() < panel.ShowDialogEndTime)
                return;

            panel.CheckDialog = false;
            panel.Control.HelpMsg.SetActive(false);
        }

        private static NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel Holder()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.QuestDungeonPanel || null == field.QuestDungeonPanel.Control)
                return null;
            return field.QuestDungeonPanel;
        }
    }
}
