namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;
    
    public class ExitPopup : AObjectControl
    {
        /// <summary>
        /// Typed view of the attached control, or null for another type.
        /// </summary>
        public NGameObject.NControl.ExitPopup Control { get { return GetControl() as NGameObject.NControl.ExitPopup; } }
    }
}
