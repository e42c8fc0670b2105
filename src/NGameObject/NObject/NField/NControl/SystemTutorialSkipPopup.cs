/*
 * Exposes the attached control cast to the tutorial skip popup type, or null when it differs.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class SystemTutorialSkipPopup : AObjectControl
    {
        public new NGameObject.NControl.SystemTutorialSkipPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.SystemTutorialSkipPopup; }
        }
    }
}
