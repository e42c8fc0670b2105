/*
 * Draws a confirm-or-cancel popup in the revaluation flow that takes nothing from the info. Open
 * starts loading the UI; LoadComplete enables it and wires both buttons; Close unloads it and
 * clears the field.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NNotChoosePopup;
    using Logic;
    using ClientLogic.Table.NFlyweight.NLanguage;

    public class PotentialReValuationNotChoosePopup : IDrawInnerPopup
    {
        public PotentialReValuationNotChoosePopup()
        {
        }

        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Returns while an object exists, whether or not it has finished loading.
            if (null != field.ItemPopupPotentialReValuationNotChoosePopup)
            {
                return;
            }

            field.ItemPopupPotentialReValuationNotChoosePopup = NResource.NUI.Loader<ItemPopupPotentialReValuationNotChoosePopup>.Load(LoadComplete);
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // With no Control yet, the wrapper stays in the field and is not unloaded, so later
            // Opens keep returning early.
            if ((null == field.ItemPopupPotentialReValuationNotChoosePopup) ||
                (null == field.ItemPopupPotentialReValuationNotChoosePopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupPotentialReValuationNotChoosePopup>.Unload(field.ItemPopupPotentialReValuationNotChoosePopup);
            field.ItemPopupPotentialReValuationNotChoosePopup = null;
        }

        private void LoadComplete(ItemPopupPotentialReValuationNotChoosePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The callback is expected only for the object the field currently holds.
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPotentialReValuationNotChoosePopup);

            field.ItemPopupPotentialReValuationNotChoosePopup.Control.Enable(true);
            field.ItemPopupPotentialReValuationNotChoosePopup.Control.Btn_Confirm.Handler = new Confirm();
            field.ItemPopupPotentialReValuationNotChoosePopup.Control.Btn_Cancel.Handler = new Cancel();
        }


    }
}
