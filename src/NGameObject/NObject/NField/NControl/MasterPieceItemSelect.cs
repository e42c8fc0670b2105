/*
 * Tracks an IsBase flag, true by default, for masterpiece item selection, and exposes the
 * NMasterPiece.ItemSelect control.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class MasterPieceItemSelect : AObjectControl
    {
        public bool IsBase = true;

        public NGameObject.NControl.NMasterPiece.ItemSelect Control
        {
            get { return this.GetControl() as NGameObject.NControl.NMasterPiece.ItemSelect; }
        }
    }
}
