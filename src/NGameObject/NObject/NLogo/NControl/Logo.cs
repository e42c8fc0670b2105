/*
 * Keeps the logo control given at construction and returns it unchanged through Control.
 */
namespace NGameObject.NObject.NLogo.NControl
{    
    public class Logo
    {
        private NGameObject.NControl.Logo _control;
        public Logo(NGameObject.NControl.Logo control) { _control = control; }
        public NGameObject.NControl.Logo Control { get { return _control; } }        
    }

}
