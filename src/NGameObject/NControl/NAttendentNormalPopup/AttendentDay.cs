namespace NGameObject.NControl.NAttendentNormalPopup
{
    /// <summary>
    /// One day of the monthly attendance board; the lobby code fills it from the attendance table.
    /// </summary>
    public class AttendentDay : NAttendent.AttendentDay
    {
    }
}
