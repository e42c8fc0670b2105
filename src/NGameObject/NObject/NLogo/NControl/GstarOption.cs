/*
 * Stores the GstarOption control passed to the constructor and exposes it read-only through
 * Control.
 */
namespace NGameObject.NObject.NLogo.NControl
{    
    public class GstarOption
    {
        private NGameObject.NControl.GstarOption _control;
        public GstarOption(NGameObject.NControl.GstarOption control) { _control = control; }
        public NGameObject.NControl.GstarOption Control { get { return _control; } }
    }

}
