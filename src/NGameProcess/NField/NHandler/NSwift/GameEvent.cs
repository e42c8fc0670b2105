using Model = NGameObject.NObject.NStatic.NControl.EventMaeSaeng;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// MaeSaeng event replies. The box the player opened is kept on the event popup
    /// (OpenSlotIndex) until the reply comes.
    /// </summary>
    class GameEvent : Logic.NEvent.IGameEvent
    {
        public GameEvent()
        { }

        /// <summary>
        /// Base.OnAck has already shown the server's error; the pending box is given up.
        /// </summary>
        public void OnMaeSaengOpenFail()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng;
            if (null == popup)
                return;

            popup.OpenSlotIndex = 0;
        }

        /// <summary>
        /// The box opened: the popup shows its result.
        /// </summary>
        public void OnMaeSaengOpenSuccess(int itemIndex, bool isLotto)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng;
            if (null == popup)
                return;

            popup.OpenSlotIndex = 0;
            if (null != popup.Control)
                popup.Control.ResultPopup.SetActive(true);
        }

        /// <summary>
        /// Someone won the lotto: the chat tells who and what.
        /// </summary>
        public void OnMaeSaengLottoNotice(long charNo, string charName, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            var clientFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientFlyweight.Language);
            NGameProcess.NField.NFunction.NChat.Chat.AddSystem(string.Format("{0} : {1}", charName, itemName));
        }
    }
}
