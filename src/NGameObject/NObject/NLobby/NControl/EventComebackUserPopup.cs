/*
 * Exposes the base control cast to NControl.EventComebackUserPopup, null on mismatch, and a
 * settable background texture that starts null.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class EventComebackUserPopup : AObjectControl
    {
        public NBase.NObject.Resource.Texture BackgroundImage { get; set; }

        public EventComebackUserPopup() : base() { }
        public new NGameObject.NControl.EventComebackUserPopup Control { get { return base.GetControl() as NGameObject.NControl.EventComebackUserPopup; } }
    }
}
