/*
 * Lobby wrapper whose Control casts the base control to
 * NControl.NAttendentNormalPopup.NewAttendentDay, giving null on mismatch.
 */
namespace NGameObject.NObject.NLobby.NControl
{    
    public class NewAttendentDay : AObjectControl
    {       

        public NewAttendentDay() : base() { }
        public new NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay Control { get { return base.GetControl() as NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay; } }
    }

}
