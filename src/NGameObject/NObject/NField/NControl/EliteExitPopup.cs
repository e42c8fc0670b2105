namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class EliteExitPopup : AObjectControl
    {
        /// <summary>
        /// Typed view of the attached control, or null for another type.
        /// </summary>
        public NGameObject.NControl.EliteExitPopup Control { get { return GetControl() as NGameObject.NControl.EliteExitPopup; } }
    }
}
