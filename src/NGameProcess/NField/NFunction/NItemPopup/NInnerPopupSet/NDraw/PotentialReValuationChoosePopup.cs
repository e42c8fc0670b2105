/*
 * Draws the popup where the user chooses between an item's current potential and a newly rolled
 * grade. Open starts the load and stores the info, the valued item and the new grade flyweight on
 * the popup object. LoadComplete later shows both with SetPotential, wires the close button and
 * three confirm buttons, and refreshes costs through Common.UpdateRevaluation. Close unloads the
 * UI and clears the field.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NChoosePopup;

    public class PotentialReValuationChoosePopup : IDrawInnerPopup
    {
        public PotentialReValuationChoosePopup()
        {
        }

        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ItemPopupPotentialReValuationChoosePopup)
            {
                return;
            }

            field.ItemPopupPotentialReValuationChoosePopup = NResource.NUI.Loader<ItemPopupPotentialReValuationChoosePopup>.Load(LoadComplete);
            // These are read in LoadComplete, whose assert requires the callback to run after Load
            // has returned and the field holds this object.
            field.ItemPopupPotentialReValuationChoosePopup.info = info;
            field.ItemPopupPotentialReValuationChoosePopup.valuedItem = info.ContentsData.PotentialReValuationChoose.ValuedItem;
            field.ItemPopupPotentialReValuationChoosePopup.newGradeFlyweight = info.ContentsData.PotentialReValuationChoose.NewGradeFlyweight;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A wrapper whose Control is still null is left in place and not unloaded.
            if ((null == field.ItemPopupPotentialReValuationChoosePopup) ||
                (null == field.ItemPopupPotentialReValuationChoosePopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupPotentialReValuationChoosePopup>.Unload(field.ItemPopupPotentialReValuationChoosePopup);
            field.ItemPopupPotentialReValuationChoosePopup = null;
        }

        private void LoadComplete(ItemPopupPotentialReValuationChoosePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPotentialReValuationChoosePopup);

            field.ItemPopupPotentialReValuationChoosePopup.Control.Enable(true);
            field.ItemPopupPotentialReValuationChoosePopup.Control.SetPotential(
                field.ItemPopupPotentialReValuationChoosePopup.valuedItem,
                field.ItemPopupPotentialReValuationChoosePopup.newGradeFlyweight);

            // The close handler is the only one here built with data: the stored info.
            field.ItemPopupPotentialReValuationChoosePopup.Control.CloseButton.Handler = new Close(
                field.ItemPopupPotentialReValuationChoosePopup.info);
            field.ItemPopupPotentialReValuationChoosePopup.Control.Btn_ConfirmOld.Handler = new ConfirmOld();
            field.ItemPopupPotentialReValuationChoosePopup.Control.Btn_ConfirmNew.Handler = new ConfirmNew();
            field.ItemPopupPotentialReValuationChoosePopup.Control.Btn_Confirm.Handler = new Confirm();

            // Runs last so the shared revaluation popup shows current costs and returns to Ready;
            // that popup must already be loaded.
            NFunction.NItemPopup.NInnerPopupSet.NDraw.NPotentialReValuation.Common.UpdateRevaluation();
        }
    }
}
