/*
 * Lobby wrapper whose Control casts the base control to NControl.AttendanceComebackUserPopup,
 * yielding null on mismatch.
 */
namespace NGameObject.NObject.NLobby.NControl
{
    public class AttendanceComebackUserPopup : AObjectControl
    {
        public AttendanceComebackUserPopup() : base() { }
        public new NGameObject.NControl.AttendanceComebackUserPopup Control { get { return base.GetControl() as NGameObject.NControl.AttendanceComebackUserPopup; } }
        
    }
}
