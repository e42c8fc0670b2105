/*
 * Lobby object whose Control casts the base control to NControl.EventWelcomeRewardPopup, returning
 * null if it is another type.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class EventWelcomeRewardPopup : AObjectControl
    {
        public EventWelcomeRewardPopup() : base() { }
        public new NGameObject.NControl.EventWelcomeRewardPopup Control { get { return base.GetControl() as NGameObject.NControl.EventWelcomeRewardPopup; } }
    }

}
