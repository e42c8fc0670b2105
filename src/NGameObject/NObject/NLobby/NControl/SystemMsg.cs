/*
 * Stores the system message control passed to the constructor and exposes it read-only through
 * Control.
 */
namespace NGameObject.NObject.NLobby.NControl
{
    public class SystemMsg
    {
        private NGameObject.NControl.SystemMsg _control;
        public SystemMsg(NGameObject.NControl.SystemMsg control) { _control = control; }
        public NGameObject.NControl.SystemMsg Control { get { return _control; } }        
    }

}
