/*
 * Wraps a GstarOption control passed in at construction. It does not derive from AObjectControl,
 * and because the field is only set there, Control always returns that same object.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class GstarOption
    {
        private NGameObject.NControl.GstarOption _control;

        public GstarOption(NGameObject.NControl.GstarOption control)
        {
            _control = control;
        }

        public NGameObject.NControl.GstarOption Control
        {
            get { return _control; }
        }
    }
}
