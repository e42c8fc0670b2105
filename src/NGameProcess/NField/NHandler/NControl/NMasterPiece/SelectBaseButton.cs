namespace NGameProcess.NField.NHandler.NControl.NMasterPiece
{
    public class SelectBaseButton : NBase.NObject.IHandler
    {
        public SelectBaseButton()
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

            // Picking is allowed only while the curtain is idle (None); in any other state the tap is ignored.
            if (field.MasterPiece.Control.state != NGameObject.NControl.MasterPiece.CurtainState.None)
                return;

            NGameProcess.NField.NFunction.MasterPiece.OpenItemSelect(true);
        }
    }
}
