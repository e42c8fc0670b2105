/*
 * Opens the item info popup for a megaphone item. Open removes any popup already on the field,
 * records whether the megaphone buttons should appear, and starts a load. Its callback,
 * LoadComplete, finishes the setup. The static viewButton flag, the field's ItemInfoPopup and that
 * popup's FocusItem carry state from Open to the callback. LoadComplete wires handlers to the
 * buttons of six item-kind panels and the drop confirmation, then shows the focused item. It then
 * disables the normal item actions and, if the flag is set, enables the megaphone cancel and
 * select buttons.
 */
namespace NGameProcess.NField.NFunction
{
    public static class MegaphoneItemInfoPopup
    {
        /// <summary>
        /// Carries Open's viewButton argument to LoadComplete, which runs later and takes no such
        /// parameter. It keeps the last value passed to Open and starts out true.
        /// </summary>
        public static bool viewButton = true;
        /// <summary>
        /// Returns without touching the popup or the static flag when the checked branch define is
        /// set. Otherwise any previous popup is replaced by a freshly loaded one.
        /// </summary>
        public static void Open(Logic.NFeature.Item item, bool viewButton = true)
        {
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            // Only one item info popup is kept on the field. An existing one is unloaded and the
            // reference cleared before the new load starts, so the field never holds two.
            if (null != field.ItemInfoPopup)
            {
                NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
            }

            // The parameter hides the static field of the same name, so the class name is needed
            // to store into the field.
            MegaphoneItemInfoPopup.viewButton = viewButton;
            // LoadComplete compares its argument with field.ItemInfoPopup and reads FocusItem.
            // Both are assigned here only after Load returns, so the callback must run after Open
            // finishes for the assertion to hold and the right item to be shown.
            field.ItemInfoPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
            field.ItemInfoPopup.FocusItem = item;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // Fails for a callback whose popup is no longer the field's current one, for example a
            // load replaced by a later Open call.
            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

            field.ItemInfoPopup.Control.Enable(true);


            // Equipment panel wiring. Both set-item popups, single and compared, get a close
            // handler that closes only the set popup.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NHandler.NControl.NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new NHandler.NControl.NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new NHandler.NControl.NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new NHandler.NControl.NOption.OpenUpgrade();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.LeftButton.Handler = new NHandler.NControl.NItemInfoEquipment.Left();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.RightButton.Handler = new NHandler.NControl.NItemInfoEquipment.Right();
            // Each of the six panels gets megaphone cancel and select handlers, since these are
            // the only buttons enabled at the end.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.MegaphoneItemCancelButton.Handler = new NHandler.NControl.NItemInfoEquipment.MegaphoneItemClose();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.MegaphoneItemSelectButton.Handler = new NHandler.NControl.NItemInfoEquipment.MegaphoneItemSelect();

            // The cash equipment panel is wired with exactly the same handler types as the
            // equipment panel above, one new instance per button.
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NHandler.NControl.NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NHandler.NControl.NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NHandler.NControl.NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NHandler.NControl.NOption.OpenUpgrade();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.LeftButton.Handler = new NHandler.NControl.NItemInfoEquipment.Left();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.RightButton.Handler = new NHandler.NControl.NItemInfoEquipment.Right();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.MegaphoneItemCancelButton.Handler = new NHandler.NControl.NItemInfoEquipment.MegaphoneItemClose();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.MegaphoneItemSelectButton.Handler = new NHandler.NControl.NItemInfoEquipment.MegaphoneItemSelect();

            // The consumable, etc, pet and pet-equip panels use handlers from their own
            // namespaces, including their own megaphone close and select types.
            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NHandler.NControl.NItemInfoConsume.Use();
            // SellButton is bound to the consume Drop handler; no separate sell handler is used
            // here.
            field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NHandler.NControl.NItemInfoConsume.Drop();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NHandler.NControl.NItemInfoConsume.Regist();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NHandler.NControl.NItemInfoConsume.RateInfo();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.MegaphoneItemCancelButton.Handler = new NHandler.NControl.NItemInfoConsume.MegaphoneItemClose();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.MegaphoneItemSelectButton.Handler = new NHandler.NControl.NItemInfoConsume.MegaphoneItemSelect();

            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NHandler.NControl.NItemInfoEtc.Use();
            // The bag-use set's drop button and the panel's own drop button share the Drop handler
            // type, each with its own instance.
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.MegaphoneItemCancelButton.Handler = new NHandler.NControl.NItemInfoEtc.MegaphoneItemClose();
            field.ItemInfoPopup.Control.EtcInfoPopup.MegaphoneItemSelectButton.Handler = new NHandler.NControl.NItemInfoEtc.MegaphoneItemSelect();

            // pet
            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NHandler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NHandler.NControl.NItemInfoPet.Equip();
            field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NHandler.NControl.NItemInfoPet.Drop();
            // The pet panel's UnEquipButton runs Release rather than an unequip handler.
            field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NHandler.NControl.NItemInfoPet.Release();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NHandler.NControl.NItemInfoPet.Left();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NHandler.NControl.NItemInfoPet.Right();
            field.ItemInfoPopup.Control.PetPopupSet.MegaphoneItemCancelButton.Handler = new NHandler.NControl.NItemInfoPet.MegaphoneItemClose();
            field.ItemInfoPopup.Control.PetPopupSet.MegaphoneItemSelectButton.Handler = new NHandler.NControl.NItemInfoPet.MegaphoneItemSelect();

            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoPetEquip.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NHandler.NControl.NItemInfoPetEquip.Equip();
            field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NHandler.NControl.NItemInfoPetEquip.UnEquip();
            field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NHandler.NControl.NItemInfoPetEquip.Drop();
            field.ItemInfoPopup.Control.PetEquipPopup.MegaphoneItemCancelButton.Handler = new NHandler.NControl.NItemInfoPetEquip.MegaphoneItemClose();
            field.ItemInfoPopup.Control.PetEquipPopup.MegaphoneItemSelectButton.Handler = new NHandler.NControl.NItemInfoPetEquip.MegaphoneItemSelect();

            // The drop confirmation buttons get handlers but are left alone by the disabling
            // below.
            field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NHandler.NControl.NItemInfoDrop.Confirm();
            field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NHandler.NControl.NItemInfoDrop.Cancel();

            // Handlers are already in place before the panels are filled for the focused item. The
            // disabling comes after this call, so it wins over any button state the call sets.
            NUI.ItemInfoPopup.ShowMegaphoneItemInfo(field.ItemInfoPopup.FocusItem);

            // Turns off the ordinary item actions. Close buttons, the equipment panels' left and
            // right buttons and the drop popup keep their state.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Disable();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Disable();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Disable();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Disable();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Disable();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Disable();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Disable();

            field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Disable();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Disable();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Disable();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Disable();

            field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Disable();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Disable();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Disable();

            field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Disable();
            field.ItemInfoPopup.Control.PetPopupSet.DropButton.Disable();
            field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Disable();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Disable();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Disable();
            // The pet panel's Valuation, ValuationRetry and Upgrade buttons are disabled even
            // though no handler is assigned to them above.
            field.ItemInfoPopup.Control.PetPopupSet.ValuationButton.Disable();
            field.ItemInfoPopup.Control.PetPopupSet.ValuationRetryButton.Disable();
            field.ItemInfoPopup.Control.PetPopupSet.UpgradeButton.Disable();
            field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Disable();
            field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Disable();
            field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Disable();

            // Reads the static flag set by Open. When it is false, the megaphone buttons are not
            // enabled here and keep whatever state the show call gave them.
            if (viewButton)
            {
                field.ItemInfoPopup.Control.EquipInfoPopupSet.MegaphoneItemCancelButton.Enable();
                field.ItemInfoPopup.Control.EquipInfoPopupSet.MegaphoneItemSelectButton.Enable();

                field.ItemInfoPopup.Control.CashEquipInfoPopupSet.MegaphoneItemCancelButton.Enable();
                field.ItemInfoPopup.Control.CashEquipInfoPopupSet.MegaphoneItemSelectButton.Enable();

                field.ItemInfoPopup.Control.ConsumableInfoPopup.MegaphoneItemCancelButton.Enable();
                field.ItemInfoPopup.Control.ConsumableInfoPopup.MegaphoneItemSelectButton.Enable();

                field.ItemInfoPopup.Control.EtcInfoPopup.MegaphoneItemCancelButton.Enable();
                field.ItemInfoPopup.Control.EtcInfoPopup.MegaphoneItemSelectButton.Enable();

                field.ItemInfoPopup.Control.PetPopupSet.MegaphoneItemCancelButton.Enable();
                field.ItemInfoPopup.Control.PetPopupSet.MegaphoneItemSelectButton.Enable();

                field.ItemInfoPopup.Control.PetEquipPopup.MegaphoneItemCancelButton.Enable();
                field.ItemInfoPopup.Control.PetEquipPopup.MegaphoneItemSelectButton.Enable();
            }
        }
    }
}
