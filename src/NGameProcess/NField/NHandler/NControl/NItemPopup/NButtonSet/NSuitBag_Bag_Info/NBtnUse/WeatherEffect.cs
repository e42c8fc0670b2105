/*
 * Handles release of the use button for an item whose flyweight carries weather effect data, from
 * the bag item popup. OnUp reads the popup Info from the shared UI Temp.Key. If the item's weather
 * effect has a float notice code, it opens the weather effect UI in input-message mode. Otherwise
 * it loads a result popup once and stores it on the field object. LoadSubmitUI runs as the load
 * callback: it reads that popup back from the field object, wires its verify-use buttons and opens
 * the verify step.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    public class WeatherEffect : NBase.NObject.IHandler
    {
        public WeatherEffect()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // The popup Info travels through the shared UI component's Temp.Key, so this cast
            // needs the caller to have stored an Info there before the button fired.
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var binaryFlyweight = info.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            var code = binaryFlyweight.WeatherEffect.FloatNoticeCode;
            
            // FloatNotice가 있으면.
            if (code != null) {
                // Opens the input-message UI for this item and returns, so no result popup is
                // loaded on this path.
                NGameProcess.NField.NFunction.WeatherEffect.OpenUI(
                    NGameProcess.NField.NFunction.WeatherEffect.Type.InputMessage, info.ItemFeature);
                return ;
            }

            // FloatNotice가 없으면
            var logic = NGameObject.NObject.Static.Instance.Field;
            {
                // A popup already stored on the field blocks a second load, so repeated presses do
                // nothing.
                if (logic.WeatherEffectResultPopup != null) {
                    return ;
                }

                // LoadSubmitUI reads the popup and its Item back from the field object, not from
                // this method, so both are stored there.
                logic.WeatherEffectResultPopup =
                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WeatherEffectResultPopup>
                        .Load(LoadSubmitUI);
                logic.WeatherEffectResultPopup.Item = info.ItemFeature;
            }
        }

        /// <summary>
        /// Load callback that wires the verify-use step of the loaded result popup and opens it.
        /// </summary>
        static void LoadSubmitUI(
            NGameObject.NObject.NField.NControl.WeatherEffectResultPopup objectControl)
        {
            var logic = NGameObject.NObject.Static.Instance.Field;
            // If the field object is gone when loading completes, nothing is wired.
            if (logic == null) {
                return ;
            }

            // Checks that the control handed to the callback is the popup this handler stored on
            // the field.
            Swift.Infra.Trace.Assert(objectControl == logic.WeatherEffectResultPopup);
            {
                // Submit is built with the Item stored on the popup, and cancel gets a Close
                // handler.
                logic.WeatherEffectResultPopup.Control.verifyUsePopup.SubmitButton.Handler =
                    new NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup.Submit(
                        logic.WeatherEffectResultPopup.Item);

                logic.WeatherEffectResultPopup.Control.verifyUsePopup.CancelButton.Handler =
                    new NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup.Close();

                // Pushing the cancel button onto the back-button stack lets the back action
                // dismiss the verify step.
                NGameObject.NControl.StackBackButton.Push(
                    logic.WeatherEffectResultPopup.Control.verifyUsePopup.CancelButton);

                logic.WeatherEffectResultPopup.Control.OpenVerifyUsePopup();
            }
        }
    }
}
