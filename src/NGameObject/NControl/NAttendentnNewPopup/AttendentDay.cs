namespace NGameObject.NControl.NAttendentnNewPopup
{
    /// <summary>
    /// One day of the new-semester and day-after-day attendance boards; the lobby code fills it from the attendance table.
    /// </summary>
    public class AttendentDay : NAttendent.AttendentDay
    {
    }
}
