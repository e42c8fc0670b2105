/*
 * Exposes the attached control cast to the tutorial skip popup type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class TutorialSkipPopup : AObjectControl
    {
        new public NGameObject.NControl.TutorialSkipPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.TutorialSkipPopup; }
        }
    }
}
