/*
 * Holds the target item and the message entered for a weather effect, and exposes the typed popup
 * control, or null. Message starts empty rather than null, but its setter accepts null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class WeatherEffectInputPopup : AObjectControl
    {
        new public NGameObject.NControl.WeatherEffectInputPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.WeatherEffectInputPopup; }
        }

        public Logic.NFeature.Item Target { get; set; }

        private string message = string.Empty;
        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }
    }
}
