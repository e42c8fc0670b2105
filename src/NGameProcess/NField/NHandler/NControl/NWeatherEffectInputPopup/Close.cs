/*
 * Closes the weather-effect input popup on release. If one is loaded, it is unloaded through the
 * UI loader and the field's reference is cleared; otherwise nothing happens.
 */
namespace NGameProcess.NField.NHandler.NControl.NWeatherEffectInputPopup
{
    public class Close : NBase.NObject.IHandler
    {

        public Close()
        {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            CloseInputUI();
        }

        public void CloseInputUI()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.WeatherEffectInputPopup)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WeatherEffectInputPopup>.Unload(field.WeatherEffectInputPopup);
            // Clearing the reference makes repeated closes harmless and makes Button.CallbackInput
            // close the keyboard on its next update.
            field.WeatherEffectInputPopup = null;
        }
    }
}
