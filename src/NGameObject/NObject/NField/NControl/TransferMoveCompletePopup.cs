/*
 * Holds an agent for the move-complete popup, and exposes its typed control, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class TransferMoveCompletePopup : AObjectControl
    {
        public Agent Agent;

        new public NGameObject.NControl.TransferMoveCompletePopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.TransferMoveCompletePopup; }
        }
    }
}
