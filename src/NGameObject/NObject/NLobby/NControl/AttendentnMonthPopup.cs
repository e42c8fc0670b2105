/*
 * Lobby object whose Control re-casts the base control as NControl.AttendentnMonthPopup, or null
 * if it is another type.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class AttendentnMonthPopup : AObjectControl
    {
        public AttendentnMonthPopup() : base() { }
        public new NGameObject.NControl.AttendentnMonthPopup Control { get { return base.GetControl() as NGameObject.NControl.AttendentnMonthPopup; } }        
    }
}
