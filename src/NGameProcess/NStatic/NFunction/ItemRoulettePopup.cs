using NGameProcess.NField.NFunction.NResource.NUI;
using Model = NGameObject.NObject.NStatic.NControl.ItemRoulettePopup;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The item roulette of the event the account was given: a challenge spins it, the server's
    /// answer stops it on the reward.
    /// </summary>
    public static class ItemRoulettePopup
    {
        /// <summary>
        /// Opens the roulette named by the account's roulette record, if it is on now.
        /// </summary>
        public static void OpenInField()
        {
            if (null != NGameObject.NObject.NStatic.Static.Instance.ItemRoulettePopup) { return; }
            var record = Logic.Static.Entity.Account.TimeRecord.EventRoulette;
            if (null == record) { return; }
            Logic.NTable.NDynamic.EventRoulette roulette = Logic.NTable.NDynamic.Static.Instance.EventRouletteContainer.Search(record.subType);
            System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            if (null == roulette || false == roulette.Active || now < roulette.BeginTime || roulette.EndTime < now) { return; }

            Model popup = Loader<Model>.Load(LoadComplete);
            popup.RouletteIndex = roulette.Index;
            popup.RouletteFlyweight = roulette;
            NGameObject.NObject.NStatic.Static.Instance.ItemRoulettePopup = popup;
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.ItemRoulettePopup control = popup.Control;
            control.BtnChallenge.Handler = new NGameProcess.NStatic.NHandler.NControl.NItemRoulettePopup.Challenge();
            control.BtnClose.Handler = new NGameProcess.NStatic.NHandler.NControl.NItemRoulettePopup.Close();
            control.DateLabel.SetText(popup.RouletteFlyweight.BeginTime.ToString("d") + " ~ " + popup.RouletteFlyweight.EndTime.ToString("d"), false);
            control.ClickBtnChallenge = false;
            control.GetServerResponse = false;
            control.BtnChallenge.SetState(true, true);
            control.Enable(true);
        }

        /// <summary>
        /// The server chose the reward: the spin stops on it and the roulette may be closed again.
        /// </summary>
        public static void SetResultPopup()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.ItemRoulettePopup;
            if (null == popup || null == popup.Control) { return; }
            NGameObject.NControl.ItemRoulettePopup control = popup.Control;
            control.PlayTurnAnimation();
            control.ClickBtnChallenge = false;
        }

        public static void CloseItemRoulettePopup()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.ItemRoulettePopup;
            if (null == popup) { return; }
            if (null != popup.Control) { popup.Control.StopTurnAnimation(); }
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.ItemRoulettePopup = null;
        }
    }
}
