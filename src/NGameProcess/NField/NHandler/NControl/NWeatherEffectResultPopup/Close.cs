/*
 * Closes the weather-effect result popup on release. It unloads the popup through the UI loader
 * and clears the field's reference; with no popup loaded, it does nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup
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
            CloseResultUI();
        }


        private void CloseResultUI()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.WeatherEffectResultPopup)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WeatherEffectResultPopup>.Unload(field.WeatherEffectResultPopup);
            // The reference must be cleared because the input Submit's OpenFailNotMessage will not
            // load a new result popup while this one is still set.
            field.WeatherEffectResultPopup = null;
        
        }
    }
}
