/*
 * Closes the jewel detach popup when its cancel control is released. Down, long-press and hover do
 * nothing, so the popup stays open until release.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NBase.NObject;


    public class JewelDetachCancle : IHandler
    {
        #region :: IHandler ::
        //----------------------------------------------------------------------------------------------
        public void OnDown()
        {
        }

        //----------------------------------------------------------------------------------------------
        public void OnLongDown()
        {
        }

        //----------------------------------------------------------------------------------------------
        public void OnHover()
        {
        }

        //----------------------------------------------------------------------------------------------
        public void OnUp()
        {
            // Nothing in the jewel deck changes here; only JewelDetachConfirm sends a move.
            NGameProcess.NField.NFunction.Jewel.CloseJewelDetachPopup();
        }
        //----------------------------------------------------------------------------------------------
        #endregion
    }
}
