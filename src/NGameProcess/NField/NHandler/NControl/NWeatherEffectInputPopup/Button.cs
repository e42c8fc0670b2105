/*
 * Handles the weather-effect input popup's text button. Releasing it opens the on-screen keyboard.
 * Each keyboard update goes to the static CallbackInput, which copies the text into the popup's
 * label and Message, warns once when the text is too long, and closes the keyboard when input ends
 * or the popup is gone.
 */
using Swift.Infra.NLanguage;
using ClientLogic.Table.NFlyweight.NSlang;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffectInputPopup
{
    public class Button : NBase.NObject.IHandler
    {

        public Button()
        {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameProcess.NStatic.Keyboard.Open(CallbackInput, true);
        }


        public static void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.WeatherEffectInputPopup popup = field.WeatherEffectInputPopup;
            if (null == popup)
            {
                NGameProcess.NStatic.Keyboard.Close();
                return;
            }
            NGameObject.NControl.WeatherEffectInputPopup control = popup.Control;
            UIBase.NComponent.CUIText inputText = control.InputText;
            // Text over the limit is neither shown nor stored. MaxMessageLengthFlag makes the
            // notice fire once per overrun and is cleared when the text fits again. For example,
            // with a limit of 20, the 21st and 22nd characters trigger only one notice.
            if (control.MaxMessageLength < text.Length)
            {
                if (false == control.MaxMessageLengthFlag)
                {
                    control.MaxMessageLengthFlag = true;
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
                }
                // An over-long final update still falls through, so the keyboard closes.
                if (false == isEnd)
                {
                    return;
                }
            }
            else
            {
                
                control.MaxMessageLengthFlag = false;
                // Empty text or a lone backspace clears the label and Message. It returns before
                // the isEnd check, so the keyboard stays open.
                if (string.IsNullOrEmpty(text) || "\b" == text)
                {
                    inputText.SetText(string.Empty, false);
                    popup.Message = string.Empty;
                    return;
                }
            }
            

            // A final update does not write the text again, so the label and Message keep the last
            // interim value.
            if (isEnd)
            {
                NGameProcess.NStatic.Keyboard.Close();
            }
            else
            {
                inputText.SetText(text, false);
                popup.Message = text;
            }
        }



    }


}
