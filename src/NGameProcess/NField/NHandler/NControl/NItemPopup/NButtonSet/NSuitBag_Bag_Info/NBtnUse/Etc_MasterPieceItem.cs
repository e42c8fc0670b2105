/*
 * Reacts to the use button in an item popup. Only releasing the button does anything: it passes
 * the popup's item feature to MasterPiece.OpenMasterPiece.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NResource;
    using NGameObject.NObject.NField.NControl;
    using MasterPiece = NGameProcess.NField.NFunction.MasterPiece;


    public class Etc_MasterPieceItem : NBase.NObject.IHandler
    {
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
            // The item popup's info is read from the shared static Temp.Key slot, so that slot
            // must hold the popup Info before the button is released.
            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            MasterPiece.OpenMasterPiece(iteminfo.ItemFeature);
        }
    }

}
