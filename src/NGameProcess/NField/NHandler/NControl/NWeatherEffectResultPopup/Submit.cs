/*
 * Sends the weather-effect use request for the item when the result popup's confirm button is
 * released. If the item's table entry has no FloatNoticeCode, only the item number is sent.
 * Otherwise the input popup's Message is sent with it, after being filtered through the slang
 * blacklist and cut to the popup's maximum length.
 */
namespace NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup
{
    public class Submit : NBase.NObject.IHandler
    {
        Logic.NFeature.Item item;

        public Submit(Logic.NFeature.Item item)
        {
            this.item = item;
        }


        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameProcess.NStatic.Keyboard.Close();
        
            // The item's table entry is read as the item BinaryFlyweight to reach its
            // weather-effect settings.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            if (null == flyweight.WeatherEffect.FloatNoticeCode)
            {
                Logic.NPerform.NGame.NItem.QA_UseWeatherEffect.Send(item.Base.ItemNo);
            }
            else
            {
                NGameObject.NObject.NField.NControl.WeatherEffectInputPopup popup = NGameObject.NObject.Static.Instance.Field.WeatherEffectInputPopup;

                Swift.Infra.NLanguage.ChattingVocabulary vocabulary_frame = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
                // An empty Message returns without sending any request.
                if (0 >= popup.Message.Length)
                {
                    return;
                }
                string filteredString = string.Empty;
                vocabulary_frame.ReplaceBlackList(popup.Message, out filteredString);
                // Filtering can change the length, so the cap is applied afterwards. For example,
                // with a limit of 20, a 23-character result is cut to its first 20 characters.
                if (popup.Control.MaxMessageLength < filteredString.Length)
                {
                    filteredString = filteredString.Substring(0, popup.Control.MaxMessageLength);
                }
                Logic.NPerform.NGame.NItem.QA_UseWeatherEffect.Send(item.Base.ItemNo, filteredString);
            }

        }
    }
}
