/*
 * Holds the item and a command value string for a weather effect result, and exposes the typed
 * popup control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NFeature;

    public class WeatherEffectResultPopup : AObjectControl
    {
        new public NGameObject.NControl.WeatherEffectResultPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.WeatherEffectResultPopup; }
        }
        
        public Logic.NFeature.Item Item;
        public string CommandValue { get; set; }
    }
}
