/*
 * Draws the popup shown when a revaluation completes. Open starts loading and stores only the
 * valued item. LoadComplete shows that item's potential, sets the confirm handler and redraws the
 * shared revaluation popup's costs against current money and cube counts. Close unloads the UI and
 * clears the field.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPotentialReValuationPopup.NCompletePopup;
    using UnityEngine;

    public class PotentialReValuationCompletePopup : IDrawInnerPopup
    {
        public PotentialReValuationCompletePopup()
        {
        }

        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Only one instance exists at a time; a repeat Open returns before touching the stored
            // item.
            if (null != field.ItemPopupPotentialReValuationCompletePopup)
            {
                return;
            }

            field.ItemPopupPotentialReValuationCompletePopup = NResource.NUI.Loader<ItemPopupPotentialReValuationCompletePopup>.Load(LoadComplete);
            // Set right after Load returns; LoadComplete reads it, so the callback must come
            // later, as its assert also requires.
            field.ItemPopupPotentialReValuationCompletePopup.ValuedItem = info.ContentsData.PotentialReValuationComplete.ValuedItem;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Nothing is unloaded until the loaded object has a Control.
            if ((null == field.ItemPopupPotentialReValuationCompletePopup) ||
                (null == field.ItemPopupPotentialReValuationCompletePopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupPotentialReValuationCompletePopup>.Unload(field.ItemPopupPotentialReValuationCompletePopup);
            field.ItemPopupPotentialReValuationCompletePopup = null;
        }

        private void LoadComplete(ItemPopupPotentialReValuationCompletePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPotentialReValuationCompletePopup);

            field.ItemPopupPotentialReValuationCompletePopup.Control.Enable(true);
            field.ItemPopupPotentialReValuationCompletePopup.Control.SetPotential(field.ItemPopupPotentialReValuationCompletePopup.ValuedItem);

            field.ItemPopupPotentialReValuationCompletePopup.Control.Btn_Confirm.Handler = new Confirm();
            
            // Needs ItemPopupPotentialReValuationPopup and its Control loaded, since
            // UpdateRevaluation starts by reading that control.
            NFunction.NItemPopup.NInnerPopupSet.NDraw.NPotentialReValuation.Common.UpdateRevaluation();
        }
    }
}
