/*
 * Handles the cancel button of the jewel page expand popup, acting only on release; press, long
 * press and hover do nothing. On release it hands the popup held by the field to the UI loader's
 * Unload and then drops the field's reference, so the field reference is the only state it shares
 * with the code that opened the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using Static = NGameObject.NObject.Static;


    /// <summary>
    /// Closes the page expand popup; does nothing when it is not open.
    /// </summary>
    public class PageExpandCancle : IHandler
    {
        #region :: NBase.NObject.IHandler ::
        //---------------------------------------------------------------------------------------------
        public void OnDown()
        {

        }

        //---------------------------------------------------------------------------------------------
        public void OnLongDown()
        {

        }

        //---------------------------------------------------------------------------------------------
        public void OnHover()
        {
        }

        //---------------------------------------------------------------------------------------------
        public void OnUp()
        {
            Field field = Static.Instance.Field;
            // A null reference means there is nothing to close, so a second release right after
            // the first does nothing.
            if (null != field.JewelPageExpand)
            {
                // Unload gets the same instance the field holds, and it must run before the
                // reference is cleared, because afterwards nothing here can reach the popup.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<JewelPageExpand>.Unload(field.JewelPageExpand);
                // Cleared after unload so later opens see no popup.
                field.JewelPageExpand = null;
            }
        }

        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
