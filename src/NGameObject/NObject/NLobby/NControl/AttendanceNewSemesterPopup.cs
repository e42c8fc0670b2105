/*
 * Lobby object whose Control casts the base control with as to
 * NControl.AttendanceNewSemesterPopup, giving null for other types.
 */
using NBase.NObject;
using NGameObject.NControl;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class AttendanceNewSemesterPopup : AObjectControl
    {
        public AttendanceNewSemesterPopup() : base() { }
        public new NGameObject.NControl.AttendanceNewSemesterPopup Control { get { return base.GetControl() as NGameObject.NControl.AttendanceNewSemesterPopup; } }        
    }
}
