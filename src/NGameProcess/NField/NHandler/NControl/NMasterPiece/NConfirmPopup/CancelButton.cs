/*
 * Closes the master piece confirmation popup without acting on it: it unloads the popup's UI and
 * clears the field's reference, so any check of that reference sees the popup as gone.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece.NConfirmPopup
{
    public class CancelButton : NBase.NObject.IHandler
    {
        public CancelButton()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPieceConfirmPopup>.Unload(field.MasterPieceConfirmPopup);
            field.MasterPieceConfirmPopup = null;
        }
    }
}
