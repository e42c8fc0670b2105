namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;
    
    public class EventDutyNotifyPopup : AObjectControl
    {
        /// <summary>
        /// Typed view of the attached control, or null for another type.
        /// </summary>
        public NGameObject.NControl.EventDutyNotifyPopup Control { get { return GetControl() as NGameObject.NControl.EventDutyNotifyPopup; } }
    }
}
