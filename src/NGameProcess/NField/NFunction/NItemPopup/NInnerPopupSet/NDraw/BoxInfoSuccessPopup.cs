/*
 * Shows that the box was opened and binds only a confirm handler. Open stores the loaded control
 * and its Info in a Field slot, and Close unloads it and empties the slot. LoadComplete does not
 * read Info.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoSuccessPopup;

    /// <summary>
    /// Tells that the box was opened; its confirm closes every inner popup.
    /// </summary>
    public class BoxInfoSuccessPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // While the popup exists, Open does nothing.
            if (null != field.ItemPopupBoxInfoSuccessPopup)
            {
                return;
            }

            field.ItemPopupBoxInfoSuccessPopup = NResource.NUI.Loader<ItemPopupBoxInfoSuccessPopup>.Load(LoadComplete);
            field.ItemPopupBoxInfoSuccessPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Until the control has loaded, Close leaves the slot as it is.
            if ((null == field.ItemPopupBoxInfoSuccessPopup) || (null == field.ItemPopupBoxInfoSuccessPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupBoxInfoSuccessPopup>.Unload(field.ItemPopupBoxInfoSuccessPopup);
            field.ItemPopupBoxInfoSuccessPopup = null;
        }

        private void LoadComplete(ItemPopupBoxInfoSuccessPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Checks that the callback belongs to the object held in the slot.
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupBoxInfoSuccessPopup);

            objectControl.Control.Enable(true);
            objectControl.Control.BtnConfirm.Handler = new BtnConfirm();
        }
    }
}
