namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Cash shop results. They only show what the result says: a success shows the crystals the
    /// account now holds, a failure the server's error. Nothing here grants or checks a purchase.
    /// </summary>
    class GameCashShop : Logic.NEvent.IGameCashShop
    {
        public GameCashShop()
        { }

        public void OnCashBuy(bool success, uint error = 0)
        {
            ShowResult(success, error);
        }

        public void OnCashItemBuy(bool success, uint error = 0)
        {
            ShowResult(success, error);
        }

        public void OnCashItemGift(bool success, uint error = 0)
        {
            ShowResult(success, error);
        }

        private static void ShowResult(bool success, uint error)
        {
            if (success)
                NGameProcess.NField.NFunction.NUI.MainInterface.SetCash((ulong)Logic.Static.Entity.Account.Cash, 0f);
            else
                NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(error);
        }
    }
}
