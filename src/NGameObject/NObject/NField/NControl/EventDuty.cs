namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class EventDuty : AObjectControl
    {
        /// <summary>
        /// Typed view of the attached control, or null for another type.
        /// </summary>
        public NGameObject.NControl.EventDuty Control { get { return GetControl() as NGameObject.NControl.EventDuty; } }
    }
}
