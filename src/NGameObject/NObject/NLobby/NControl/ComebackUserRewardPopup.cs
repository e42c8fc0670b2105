/*
 * Lobby wrapper whose Control casts the base control to NControl.ComebackUserRewardPopup, or
 * yields null for any other type.
 */
using NGameObject.NObject.NLobby.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class ComebackUserRewardPopup : AObjectControl
    {
        public ComebackUserRewardPopup() : base() { }
        public new NGameObject.NControl.ComebackUserRewardPopup Control { get { return base.GetControl() as NGameObject.NControl.ComebackUserRewardPopup; } }        
    }    
}
