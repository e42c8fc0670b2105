/*
 * Exposes the attached control cast to the setup control type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class Setup : AObjectControl
    {
        new public NGameObject.NControl.Setup Control
        {
            get { return this.GetControl() as NGameObject.NControl.Setup; }
        }
    }
}
