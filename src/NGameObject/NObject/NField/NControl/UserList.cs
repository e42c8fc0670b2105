/*
 * Exposes the attached control cast to the user list type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class UserList : AObjectControl
    {
        new public NGameObject.NControl.UserList Control
        {
            get { return this.GetControl() as NGameObject.NControl.UserList; }
        }
    }
}
