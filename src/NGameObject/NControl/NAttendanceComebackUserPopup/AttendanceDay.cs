namespace NGameObject.NControl.NAttendanceComebackUserPopup
{
    /// <summary>
    /// One day of the comeback user attendance board; the lobby code fills it from the attendance table.
    /// </summary>
    public class AttendanceDay : NAttendent.AttendentDay
    {
    }
}
