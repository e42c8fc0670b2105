/*
 * Closes the master piece item picker without choosing anything: it unloads the picker UI and
 * clears the field's reference, leaving the base and cost selections as they were.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece.NItemSelect
{
    public class CloseButton : NBase.NObject.IHandler
    {
        public CloseButton()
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

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPieceItemSelect>.Unload(field.MasterPieceItemSelect);
            field.MasterPieceItemSelect = null;
        }
    }
}
