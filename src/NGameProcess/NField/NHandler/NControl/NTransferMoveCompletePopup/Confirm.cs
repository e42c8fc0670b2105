/*
 * Closes the transfer move-complete popup on release by calling Transfer.CloseMoveCompletePopup.
 * The other callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransferMoveCompletePopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameProcess.NField.NFunction.Transfer.CloseMoveCompletePopup();
        }
    }
}
