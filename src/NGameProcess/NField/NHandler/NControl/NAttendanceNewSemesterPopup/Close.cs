/*
 * Close button of the AttendanceNewSemester popup: only the release acts, handing off to
 * AttendanceNewSemester.Close; press, long press and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NAttendanceNewSemesterPopup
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
            NGameProcess.NField.NFunction.AttendanceNewSemester.Close();
        }
    }
}
