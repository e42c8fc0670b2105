/*
 * Tells the player how many bag slots the box still lacks, taken from the box's LackSpace. Open
 * stores the loaded control and its Info in a Field slot, LoadComplete writes the text and binds a
 * confirm handler, and Close unloads the control and empties the slot. The confirm handler is
 * built with no arguments, so it is given nothing from this popup's Info.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoFailPopup;
    using ClientLogic.Table.NFlyweight.NLanguage;

    /// <summary>
    /// Tells how many bag slots the box still lacks.
    /// </summary>
    public class BoxInfoFailPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A repeat Open keeps the existing popup.
            if (null != field.ItemPopupBoxInfoFailPopup)
            {
                return;
            }

            field.ItemPopupBoxInfoFailPopup = NResource.NUI.Loader<ItemPopupBoxInfoFailPopup>.Load(LoadComplete);
            field.ItemPopupBoxInfoFailPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Close has no effect until the control has loaded.
            if ((null == field.ItemPopupBoxInfoFailPopup) || (null == field.ItemPopupBoxInfoFailPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupBoxInfoFailPopup>.Unload(field.ItemPopupBoxInfoFailPopup);
            field.ItemPopupBoxInfoFailPopup = null;
        }

        private void LoadComplete(ItemPopupBoxInfoFailPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupBoxInfoFailPopup);

            objectControl.Control.Enable(true);
            string format = Language.Static.Instance.GetMessage("BoxInfoPopup_FailPopup_Desc");
            // The format's first argument is LackSpace.
            objectControl.Control.TextDescription.SetText(string.Format(format, objectControl.Info.ContentsData.Box.LackSpace), false);
            objectControl.Control.BtnConfirm.Handler = new BtnConfirm();
        }
    }
}
