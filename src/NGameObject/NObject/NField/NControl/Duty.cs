/*
 * Typed wrapper exposing the attached control as the duty control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class Duty : AObjectControl
    {
        public NGameObject.NControl.Duty Control { get { return GetControl() as NGameObject.NControl.Duty; } }
    }
}
