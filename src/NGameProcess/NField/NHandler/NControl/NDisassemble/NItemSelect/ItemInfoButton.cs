/*
 * Opens the item info popup for a row of the disassemble item list. With the branch flag off, a
 * press loads one ItemInfoPopup for the row's item, and the load callback wires handlers to every
 * button of its equipment, cash equipment, consumable, etc, pet, pet equipment and drop panels,
 * shows the item as a bag item, then disables the equipment panel's Equip, UnEquip, Valuation,
 * ValuationRetry, Upgrade and Drop buttons. With the flag on, the press does nothing.
 */
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;

using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature;
using System;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NControl.NDisassemble;
using NGameObject.NObject.NField.NControl;
using Logic.NBranch;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NItemSelect
{
    public class ItemInfoButton : IHandler
    {
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        public void OnUp()
        {
            if (true == Logic.NBranch.Static.Instance.Define[Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {

            }
            else
            {
                Field field = NGameObject.NObject.Static.Instance.Field;
                CUIButton currentButton = UIBase.NComponent.Static.Instance.Temp;

                // The button being released is read from UIBase Static.Instance.Temp; without one
                // there is no row to show.
                if (null == currentButton)
                    return;

                // Only one item info popup at a time: an open popup makes the press a no-op.
                if (null != field.ItemInfoPopup)
                    return;

                // GetComponentInParent looks at the button's own object and then its parents, so
                // the info button may sit inside the row that carries the ListItem.
                ListItem currentListItem = currentButton.GetComponentInParent<ListItem>();

                field.ItemInfoPopup = Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadCompleteItemInfoPopup);
                // The callback shows FocusItem, so this item must be set before the load finishes.
                field.ItemInfoPopup.FocusItem = currentListItem.LogicItem;
            }
        }
        /// <summary>
        /// Runs when the popup's resources are loaded; it works on field.ItemInfoPopup and uses
        /// objectControl only to assert they match.
        /// </summary>
        private void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            // The assertion checks that the loaded object is the one the field still holds.
            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

            field.ItemInfoPopup.Control.Enable(true);

            // Equipment panel: the upgrade button is the only one given a handler from NOption
            // rather than NItemInfoEquipment.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new NOption.OpenUpgrade();

            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NItemInfoEquipment.LeftCompare();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NItemInfoEquipment.RightCompare();

            // The set-item subpopups of both the single and compared views close through the same
            // CloseSetPopup handler type.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NItemInfoEquipment.CloseSetPopup();

            // The cash equipment panel receives the same handler types as the equipment panel,
            // button for button, but none of its buttons is disabled at the end.
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NOption.OpenUpgrade();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NItemInfoEquipment.LeftCompare();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NItemInfoEquipment.RightCompare();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NItemInfoConsume.Use();
            // The sell button is wired to the Drop handler.
            field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NItemInfoConsume.Drop();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NItemInfoConsume.Regist();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NItemInfoConsume.RateInfo();

            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NItemInfoEtc.Drop();
            // The bag-use set's drop button shares NItemInfoEtc.Drop with the panel's own drop
            // button.
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NItemInfoEtc.Use();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NItemInfoEtc.Drop();

            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NItemInfoPet.Equip();
            field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NItemInfoPet.Drop();
            // The pet panel's unequip button uses the Release handler; the compare arrows use Left
            // and Right.
            field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NItemInfoPet.Release();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NItemInfoPet.Left();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NItemInfoPet.Right();

            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NItemInfoPetEquip.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NItemInfoPetEquip.Equip();
            field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NItemInfoPetEquip.UnEquip();
            field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NItemInfoPetEquip.Drop();

            // The drop dialog's confirm and cancel buttons are wired as well.
            field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NItemInfoDrop.Confirm();
            field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NItemInfoDrop.Cancel();

            // The suit's focused storage item is set to the same item before the popup shows it.
            field.Suit.FocusStorageItem = field.ItemInfoPopup.FocusItem;
            NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(field.ItemInfoPopup.FocusItem);

            // These disables are the last step, made after ShowBagItemInfo has drawn the item.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Disable();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Disable();
        }
    }
}
