/*
 * Holds the lobby popup control passed in at construction and exposes it read-only through
 * Control.
 */
namespace NGameObject.NObject.NLobby.NControl
{    
    public class LobbyPopup
    {
        private NGameObject.NControl.LobbyPopup _control;
        public LobbyPopup(NGameObject.NControl.LobbyPopup control) { _control = control; }
        public NGameObject.NControl.LobbyPopup Control { get { return _control; } }        
    }

}
