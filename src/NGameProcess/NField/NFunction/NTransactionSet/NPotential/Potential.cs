/*
 * Runs the item potential valuation and revaluation UI through state held on the field singleton.
 * OpenValuationPopup checks the item, starts an asynchronous load of the valuation popup, stores
 * it in field.PotentialValuationPopup and attaches the item. A LoadComplete callback then wires
 * Confirm and Cancel handlers, enables the control and shows a localized line naming the item.
 * Valuation unloads that popup and moves the item info popup into its BEGIN valuation state.
 * Revaluation writes its arguments into the revaluation control. The PotentialValuationPopup slot
 * is the shared state: while it is non-null, no second popup can be opened.
 */
using System;

namespace NGameProcess.NField.NFunction.NTransactionSet.NPotential
{
    public class Potential
    {
        /// <summary>
        /// Unloads any open popup and clears the slot, so a later OpenValuationPopup can load a new
        /// one, then sets the single item info popup's valuation state to BEGIN.
        /// </summary>
        public static void Valuation(Logic.NFeature.Item valuedItem)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.PotentialValuationPopup != null)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialValuationPopup>.Unload(field.PotentialValuationPopup);
                field.PotentialValuationPopup = null;
            }
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.valuationState = NGameObject.NControl.NItemInfoPopup.EquipInfoPopup.ValuationState.BEGIN;
        }

        /// <summary>
        /// Nothing is validated here; the grade flyweight, choosable flag and item are copied into
        /// the revaluation control's Valuation, and its state is set to Start.
        /// </summary>
        public static void Revaluation(Logic.NFeature.Item valuedItem, Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight, bool choosable)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.PotentialRevaluation.Control.Valuation.state = NGameObject.NControl.NTransactionSet.PotentialRevaluation.State.Start;
            field.PotentialRevaluation.Control.Valuation.newGradeFlyweight = newGradeFlyweight;
            field.PotentialRevaluation.Control.Valuation.Choosable = choosable;
            field.PotentialRevaluation.Control.Valuation.ValuedItem = valuedItem;
        }

        /// <summary>
        /// Returns false with no message for items that have no equip data. Returns false and shows
        /// the "Empty_Valuation_Slot" system message when the equipment has no potential code
        /// reference.
        /// </summary>
        static bool CanValuation(Logic.NFeature.Item item)
        {
            var equip = item.Base.Flyweight.Equip;
            if (equip.Null)
            {
                return false;
            }

            if (null == equip.Potential.CodeRef)
            {
                NUI.SystemMessage.Notify("Empty_Valuation_Slot");
                return false;
            }

            return true;
        }

        public static void OpenValuationPopup(Logic.NFeature.Item item)
        {
            if (null == item)
            {
                return;
            }

            if (false == CanValuation(item))
            {
                return;
            }
            
            var field = NGameObject.NObject.Static.Instance.Field;
            // The slot is filled as soon as Load returns, before the callback runs, so a popup
            // that is still loading also blocks a second open.
            if (null != field.PotentialValuationPopup)
            {
                return;
            }

            field.PotentialValuationPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialValuationPopup>.Load(LoadComplete);
            // The item reaches LoadComplete only through the popup object, which the callback
            // reads back from the field slot.
            field.PotentialValuationPopup.Item = item;
        }

        /// <summary>
        /// Two LoadComplete overloads exist; which one Load receives is decided by the delegate
        /// type that Loader.Load expects.
        /// </summary>
        static void LoadComplete(NGameObject.NObject.NField.NControl.PotentialValuationPopup objectControl)
        {
            try
            {
                var field = NGameObject.NObject.Static.Instance.Field;
                // The loaded control must be the same object already stored in the field slot by
                // OpenValuationPopup.
                Swift.Infra.Trace.Assert(objectControl == field.PotentialValuationPopup);
                field.PotentialValuationPopup.Control.Btn_Confirm.Handler = new NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Confirm();
                field.PotentialValuationPopup.Control.Btn_Cancel.Handler = new NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Cancel();
                field.PotentialValuationPopup.Control.Enable(true);

                var item = field.PotentialValuationPopup.Item;
                // If the pair is not an item BinaryFlyweight, the as-cast yields null and the next
                // line throws; the catch below records that.
                var itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                // 선택 아이템
                string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
                string itemMsg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialValuation_Valuation_ItemName");
                // The localized template takes the item name as its first format argument.
                string msg = string.Format(itemMsg, itemName);
                field.PotentialValuationPopup.Control.ItemName.SetText(msg, false);
            }
            catch (Exception e)
            {
                // Each diagnostic check can itself throw, for example when Field is null. The
                // empty catch keeps that from hiding the original exception, which is still traced
                // below.
                try
                {
                    if (null == NGameObject.NObject.Static.Instance.Field)
                        Swift.Infra.Trace.Breadcrumb("null == Field");
                    if (null == NGameObject.NObject.Static.Instance.Field.PotentialRevaluation)
                        Swift.Infra.Trace.Breadcrumb("null == Popup");
                    if (null == NGameObject.NObject.Static.Instance.Field.PotentialValuationPopup.Item)
                        Swift.Infra.Trace.Breadcrumb("null == focusItem");
                }
                catch { }
                Swift.Infra.Trace.Exception(e);
            }
        }

        /// <summary>
        /// Unlike the other overload, this one first passes the object through field.LoadCompleteUI
        /// and applies the common font. It has no try/catch, so any failure propagates to the
        /// loader.
        /// </summary>
        static void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.PotentialValuationPopup.Control.Btn_Confirm.Handler = new NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Confirm();
            field.PotentialValuationPopup.Control.Btn_Cancel.Handler = new NHandler.NControl.NTransactionSetPotentialValuation.NValuationPopup.Cancel();
            field.PotentialValuationPopup.Control.Enable(true);

            var item = field.PotentialValuationPopup.Item;
            NHandler.NControl.Common.SetFont(field.PotentialValuationPopup.Control);

            var itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // 선택 아이템
            string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
            string itemMsg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialValuation_Valuation_ItemName");
            string msg = string.Format(itemMsg, itemName);
            field.PotentialValuationPopup.Control.ItemName.SetText(msg, false);
        }
    }
}
