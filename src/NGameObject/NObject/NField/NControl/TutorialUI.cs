/*
 * Exposes the attached control cast to the tutorial UI type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class TutorialUI : AObjectControl
    {
        new public NGameObject.NControl.TutorialUI Control
        {
            get { return this.GetControl() as NGameObject.NControl.TutorialUI; }
        }
    }
}
