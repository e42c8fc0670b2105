/*
 * Opens the master piece item picker for the cost slot, passing false where SelectBaseButton
 * passes true; the tap is ignored unless the curtain state is None.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece
{
    public class SelectCostButton : NBase.NObject.IHandler
    {
        public SelectCostButton()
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

            if (field.MasterPiece.Control.state != NGameObject.NControl.MasterPiece.CurtainState.None)
                return;

            NGameProcess.NField.NFunction.MasterPiece.OpenItemSelect(false);
        }
    }
}
