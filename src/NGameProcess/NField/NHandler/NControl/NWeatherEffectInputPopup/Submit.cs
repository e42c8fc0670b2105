/*
 * Confirms the text typed in the weather-effect input popup. On release the keyboard closes. An
 * empty Message loads the result popup in its no-message form; otherwise the Message is filtered
 * through the slang vocabulary's blacklist, written back, and the result popup is loaded in its
 * verify-use form. Both forms are loaded through the UI loader with a callback that wires the
 * popup's buttons to the result-popup Submit and Close handlers, pushes a button onto
 * StackBackButton and opens the matching panel. The item given to the constructor is passed to the
 * result popup and then to its Submit handler.
 */
using System;
using Swift.Infra.NLanguage;
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffectInputPopup
{
    public class Submit : NBase.NObject.IHandler
    {
        /// <summary>
        /// This is the item being used. It is handed to the result popup so its Submit can send the
        /// item number.
        /// </summary>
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.WeatherEffectInputPopup popup = NGameObject.NObject.Static.Instance.Field.WeatherEffectInputPopup;
            NGameObject.NControl.WeatherEffectInputPopup control = popup.Control;
            // Message is empty when nothing was typed or when Button.CallbackInput cleared it on a
            // backspace. In that case the no-message form is shown instead.
            if (popup.Message.Equals(string.Empty))
            {
                OpenFailNotMessage();
                return;
            }
            ChattingVocabulary vocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
            string filteredString = string.Empty;
            // ReplaceBlackList writes its result into filteredString. The result popup's Submit
            // filters Message again and trims it to MaxMessageLength before sending.
            vocabulary.ReplaceBlackList(popup.Message, out filteredString);
            popup.Message = filteredString;
            OpenSubmitUI();
        }
        public void OpenSubmitUI()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Item is set only after Load returns, and LoadSubmitUI reads both Item and
            // field.WeatherEffectResultPopup. The callback must therefore run after Load has
            // returned.
            field.WeatherEffectResultPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WeatherEffectResultPopup>.Load(LoadSubmitUI);
            field.WeatherEffectResultPopup.Item = item;
        }

        /// <summary>
        /// This is the verify-use form. Confirm sends through the result Submit with the stored
        /// item, and cancel closes the result popup.
        /// </summary>
        public static void LoadSubmitUI(NGameObject.NObject.NField.NControl.WeatherEffectResultPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.WeatherEffectResultPopup);
            field.WeatherEffectResultPopup.Control.verifyUsePopup.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup.Submit(field.WeatherEffectResultPopup.Item);
            field.WeatherEffectResultPopup.Control.verifyUsePopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup.Close();

            // The cancel button is pushed onto StackBackButton before the panel opens.
            NGameObject.NControl.StackBackButton.Push(field.WeatherEffectResultPopup.Control.verifyUsePopup.CancelButton);
            field.WeatherEffectResultPopup.Control.OpenVerifyUsePopup();
        }

        public void OpenFailNotMessage()
        {

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // If a result popup already exists, this returns, so a repeated tap does not load a
            // second one.
            if (null != field.WeatherEffectResultPopup)
            {
                return;
            }

            field.WeatherEffectResultPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WeatherEffectResultPopup>.Load(LoadFailNotMessageUI);

        }
        /// <summary>
        /// This is the no-message form. Its single button only closes the result popup, and
        /// Common.SetFont is applied after the panel opens.
        /// </summary>
        public void LoadFailNotMessageUI(NGameObject.NObject.NField.NControl.WeatherEffectResultPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.WeatherEffectResultPopup);
            field.WeatherEffectResultPopup.Control.notMessagePopup.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup.Close();
            NGameObject.NControl.StackBackButton.Push(field.WeatherEffectResultPopup.Control.notMessagePopup.SubmitButton);


            field.WeatherEffectResultPopup.Control.OpenFailNotMessage();
            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.WeatherEffectResultPopup.Control);
        }

        /// <summary>
        /// This overload takes the raw loaded object and its context. It lets the field finish
        /// loading through LoadCompleteUI, then runs the typed overload on the popup the field now
        /// holds.
        /// </summary>
        public void LoadFailNotMessageUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            this.LoadFailNotMessageUI(field.WeatherEffectResultPopup);
            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.WeatherEffectResultPopup.Control);
        }
    }
}
