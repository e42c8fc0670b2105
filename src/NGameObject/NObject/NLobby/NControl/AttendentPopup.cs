/*
 * Lobby wrapper whose Control casts the base control to NControl.AttendentPopup, returning null on
 * a mismatch.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class AttendentPopup : AObjectControl
    {
        public AttendentPopup() : base() { }
        public new NGameObject.NControl.AttendentPopup Control { get { return base.GetControl() as NGameObject.NControl.AttendentPopup; } }        
    }
}
