/*
 * Confirms a master piece use. It sends the item numbers of the master piece item, the base item
 * and the cost item in one request, then unloads the confirmation popup and clears its field
 * reference.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece.NConfirmPopup
{
    public class UseButton : NBase.NObject.IHandler
    {
        public UseButton()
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

            if (field.MasterPiece == null)
                return;

            // If any of the three items is missing, nothing is sent and the popup stays open.
            if (field.MasterPiece == null || field.MasterPiece.MasterPieceItem == null || field.MasterPiece.BaseItem == null || field.MasterPiece.CostItem == null)
                return;

            ulong mediclNo = field.MasterPiece.MasterPieceItem.Base.ItemNo;
            ulong basePartsNo = field.MasterPiece.BaseItem.Base.ItemNo;
            ulong costPartsNo = field.MasterPiece.CostItem.Base.ItemNo;

            // Argument order is master piece item, base item, cost item.
            Logic.NPerform.NGame.NItem.QA_MasterPiece.Send(mediclNo, basePartsNo, costPartsNo);

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPieceConfirmPopup>.Unload(field.MasterPieceConfirmPopup);
            field.MasterPieceConfirmPopup = null;
        }
    }
}
