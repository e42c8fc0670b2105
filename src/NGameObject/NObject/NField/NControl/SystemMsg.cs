/*
 * Exposes the attached control cast to the system message type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class SystemMsg : AObjectControl
    {
        new public NGameObject.NControl.SystemMsg Control
        {
            get { return this.GetControl() as NGameObject.NControl.SystemMsg; }
        }
    }
}
