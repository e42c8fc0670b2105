/*
 * Opens the shop's sell-confirmation panel for the items currently selected on the sell page. OnUp
 * refuses with a system notice when nothing is selected and does nothing when the panel already
 * exists. Otherwise it starts a UI load with a completion callback and stores the returned object
 * in field.SellItemInfo. The callback wires the panel's cancel, close and confirm buttons and
 * opens it with the plural sell type, so the panel only becomes usable once loading has completed.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop
{
    using Swift.Infra;
    using UnityEngine;
    using Logic.NFeature;
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using Static = NGameObject.NObject.Static;


    public class SellItemInfoOpen : NBase.NObject.IHandler
    {
        #region ::  ::
        public SellItemInfoOpen()
        {
        }
        #endregion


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
            NGameObject.NControl.NTransactionSet.ItemShop itemShop = Static.Instance.Field.Shop.ItemShop;

            // The check is "0 >= Count", so an empty selection (Count 0) stops here before any UI
            // is loaded; the notice is given only a message key.
            if (0 >= itemShop.PageSell.SelectList.Count)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Shop_NotExistSellItem");
                return;
            }

            Field field = Static.Instance.Field;

            // A non-null field.SellItemInfo means the panel is already loaded or still loading, so
            // a second tap neither starts another load nor overwrites the stored object.
            if (null != field.SellItemInfo)
            {
                return;
            }

            // The returned object is stored at once. The first callback overload asserts that it
            // receives this same object, which expects the callback to run after this assignment.
            field.SellItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<SellItemInfo>.Load(this.LoadComplete);
        }
        //----------------------------------------------------------------------------------------------
        #endregion


        #region :: Load ::
        //----------------------------------------------------------------------------------------------
        private void LoadComplete(SellItemInfo objectControl)
        {
            Field field = Static.Instance.Field;

            Trace.Assert(objectControl == field.SellItemInfo);

            // Cancel and Close get separate but identical Cancel handlers, each built with the
            // plural sell type and null and zero arguments, so both buttons behave the same.
            field.SellItemInfo.Control.Btn_Cancel.Handler
                = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Cancel(NGameObject.NControl.SellItemInfo.SellType.plural, null, 0, 0, 0, 0, 0);
            field.SellItemInfo.Control.Btn_Close.Handler
                = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Cancel(NGameObject.NControl.SellItemInfo.SellType.plural, null, 0, 0, 0, 0, 0);

            field.SellItemInfo.Control.Btn_Confirm.Handler = new NSellItemInfo.Confirm();

            field.SellItemInfo.Control.Open(NGameObject.NControl.SellItemInfo.SellType.plural);
        }

        //----------------------------------------------------------------------------------------------
        private void LoadComplete(Object obj, NGameObject.NResource.IContext context)
        {
            Field field = Static.Instance.Field;

            // This overload first hands the raw loaded object and its context to
            // field.LoadCompleteUI, then repeats the same button wiring, and finishes with a font
            // pass over the control.
            field.LoadCompleteUI(obj, context);

            field.SellItemInfo.Control.Btn_Cancel.Handler
                = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Cancel(NGameObject.NControl.SellItemInfo.SellType.plural, null, 0, 0, 0, 0, 0);
            field.SellItemInfo.Control.Btn_Close.Handler
                = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Cancel(NGameObject.NControl.SellItemInfo.SellType.plural, null, 0, 0, 0, 0, 0);

            field.SellItemInfo.Control.Btn_Confirm.Handler = new NSellItemInfo.Confirm();

            field.SellItemInfo.Control.Open(NGameObject.NControl.SellItemInfo.SellType.plural);
            Common.SetFont(field.SellItemInfo.Control);

        }
        //----------------------------------------------------------------------------------------------
        #endregion

    }
}
