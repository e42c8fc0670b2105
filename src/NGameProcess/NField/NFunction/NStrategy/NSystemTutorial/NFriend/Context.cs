/*
 * Carries the user list across Friend tutorial steps; StartFake sets it and the other steps read
 * it.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend
{
    using NGameObject.NObject.NField;

    public class Context : NGameObject.NObject.NField.SystemTutorial.Subject.IContext
    {
        // Properties
        public NGameObject.NObject.NField.NControl.UserList UserList { get; set; }
    }
}
