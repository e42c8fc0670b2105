/*
 * Close button of the AttendanceComebackUser popup: only the release acts, handing off to
 * AttendanceComebackUser.Close; press, long press and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NAttendanceComebackUserPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.AttendanceComebackUser.Close();
        }
    }
}
