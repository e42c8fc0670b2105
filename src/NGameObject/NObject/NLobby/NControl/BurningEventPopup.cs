/*
 * Wraps the base control as NControl.BurningEventPopup, null on mismatch, and carries an
 * isDescPopup flag that starts false.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class BurningEventPopup : AObjectControl
    {
        public bool isDescPopup = false;

        public BurningEventPopup() : base() { }
        public new NGameObject.NControl.BurningEventPopup Control { get { return base.GetControl() as NGameObject.NControl.BurningEventPopup; } }
    }

}
