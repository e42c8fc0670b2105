/*
 * Lobby object whose Control casts the base control to NControl.AttendentnNewPopup; any other
 * control type yields null.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class AttendentNewPopup : AObjectControl
    {
        public AttendentNewPopup() : base() { }
        public new NGameObject.NControl.AttendentnNewPopup Control { get { return base.GetControl() as NGameObject.NControl.AttendentnNewPopup; } }        
    }
}
