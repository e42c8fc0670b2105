/*
 * Tracks an IsBase flag for the masterpiece confirm popup and exposes its control.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class MasterPieceConfirmPopup : AObjectControl
    {
        /// <summary>
        /// Starts true.
        /// </summary>
        public bool IsBase = true;

        public NGameObject.NControl.MasterPieceConfirmPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MasterPieceConfirmPopup; }
        }
    }
}
