/*
 * Asks whether to open a box and states the number of bag slots it needs, taken from the box's
 * NeedSpace. Open stores the loaded control and its Info in a Field slot, LoadComplete fills the
 * text and binds the buttons, and Close unloads the control and empties the slot. The confirm
 * handler is given the loaded object, so it can read the same Info.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoConfirmPopup;
    using ClientLogic.Table.NFlyweight.NLanguage;

    /// <summary>
    /// Asks to open the box, telling how many bag slots it needs.
    /// </summary>
    public class BoxInfoConfirmPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Opening again while the popup exists is ignored.
            if (null != field.ItemPopupBoxInfoConfirmPopup)
            {
                return;
            }

            field.ItemPopupBoxInfoConfirmPopup = NResource.NUI.Loader<ItemPopupBoxInfoConfirmPopup>.Load(LoadComplete);
            field.ItemPopupBoxInfoConfirmPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // There is no list here, so Close only unloads; before the load completes it returns
            // and the slot stays set.
            if ((null == field.ItemPopupBoxInfoConfirmPopup) || (null == field.ItemPopupBoxInfoConfirmPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupBoxInfoConfirmPopup>.Unload(field.ItemPopupBoxInfoConfirmPopup);
            field.ItemPopupBoxInfoConfirmPopup = null;
        }

        private void LoadComplete(ItemPopupBoxInfoConfirmPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The callback must belong to the object Open stored in the slot.
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupBoxInfoConfirmPopup);

            objectControl.Control.Enable(true);
            string format = Language.Static.Instance.GetMessage("BoxInfoPopup_ConfirmPopup_Desc");
            // The format's first argument is NeedSpace.
            objectControl.Control.TextDescription.SetText(string.Format(format, objectControl.Info.ContentsData.Box.NeedSpace), false);
            objectControl.Control.BtnCancel.Handler = new BtnCancel();
            objectControl.Control.BtnConfirm.Handler = new BtnConfirm(objectControl);
        }
    }
}
