/*
 * Stores the logo popup control passed to the constructor and exposes it read-only through
 * Control.
 */
namespace NGameObject.NObject.NLogo.NControl
{    
    public class LogoPopup
    {
        private NGameObject.NControl.LogoPopup _control;
        public LogoPopup(NGameObject.NControl.LogoPopup control) { _control = control; }
        public NGameObject.NControl.LogoPopup Control { get { return _control; } }        
    }

}
