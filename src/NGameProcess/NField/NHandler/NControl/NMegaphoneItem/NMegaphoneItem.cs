/*
 * Button-release handlers for the item megaphone UI, all reaching shared UI state through the
 * field object on NGameObject.NObject.Static.Instance. Button opens the on-screen keyboard; Close
 * may reload the item info popup for the focused item, then closes the megaphone UI and the
 * keyboard; Regist loads the registration popup; Submit checks, filters and trims the message,
 * then loads the submit confirmation popup. Each popup load stores the object that Load returns on
 * the field, and the completion callback asserts it receives that same object, so the callback
 * must run only after Load has returned and the assignment is done.
 */
using UnityEngine;
using NGameObject.NObject;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneItem
{
    public class Button : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.NField.NControl.MegaphoneItem megaphoneItem = NGameObject.NObject.Static.Instance.Field.MegaphoneItem;
            NGameObject.NControl.MegaphoneItem megaphoneItemControl = NGameObject.NObject.Static.Instance.Field.MegaphoneItem.Control;
            UIBase.NComponent.CUIText inputText = megaphoneItemControl.InputText;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.MegaphoneItem.SelectItem selectItem = field.MegaphoneItem.SelItem;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = selectItem.Flyweight;

            Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBanTimeRecord = Logic.Static.Entity.Account.TimeRecord.ChatBan;
            // Typed text is routed to Megaphone.CallbackInputMegaphoneItem; the locals read above
            // are not passed on, and true is handed to Keyboard.Open as given.
            NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(NGameProcess.NField.NFunction.Megaphone.CallbackInputMegaphoneItem), true);
        }
    }

    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Field uiMainField = NGameObject.NObject.Static.Instance.Field;

            // The item info popup is reloaded only when the branch define checked here is off and
            // no item info popup exists yet. The megaphone's focused item is copied onto the new
            // popup so that the completion callback can display it.
            if (!Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] && uiMainField.ItemInfoPopup == null)
            {
                // The returned object must be stored before LoadCompleteItemInfoPopup runs,
                // because that callback asserts its argument equals field.ItemInfoPopup and reads
                // FocusItem from it.
                uiMainField.ItemInfoPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadCompleteItemInfoPopup);
                uiMainField.ItemInfoPopup.FocusItem = uiMainField.MegaphoneItem.FocusItem;
            }

            // The megaphone item UI and the keyboard close whether or not the item info popup was
            // reloaded above.
            NGameProcess.NField.NFunction.Megaphone.CloseUI(NGameProcess.NField.NFunction.Megaphone.Type.megaphoneItem);
            NGameProcess.NStatic.Keyboard.Close();
        }

        /// <summary>
        /// Completion callback for the item info popup load. If the suit or its control is missing,
        /// it unloads the popup and clears the field reference, so no half-set-up popup is left
        /// behind. Otherwise it enables the control, gives every button in each popup set a new
        /// handler instance, points the suit at the popup's focus item, and shows that bag item.
        /// </summary>
        public void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);
            if (field.Suit == null || null == field.Suit.Control)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
                return;
            }

            // The equipment and cash equipment sets are wired with the same handler types. In both
            // sets, the set-item popups in the single and compared views each get their own
            // CloseSetPopup instance.
            field.ItemInfoPopup.Control.Enable(true);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

            field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Use();
            // The consumable popup's sell button is bound to the Drop handler, not to a separate
            // sell handler.
            field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Drop();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Regist();
            field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.RateInfo();

            field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
            field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
            // The bag-use drop button and the jewel drop button reuse the same Drop handler type
            // as the main drop button.
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Use();
            field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetDropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
            field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetAttachButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.AttachJewel();
            field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetDetachButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.DetachJewel();

            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Equip();
            field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Drop();
            // The pet popup's unequip button is bound to the Release handler.
            field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Release();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Left();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Right();

            field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
            field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Equip();
            field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.UnEquip();
            field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Drop();

            field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Confirm();
            field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Cancel();

            // Reading field.Suit here is valid only because the early return above has ruled out a
            // missing suit or suit control.
            field.Suit.FocusStorageItem = field.ItemInfoPopup.FocusItem;
            NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(field.ItemInfoPopup.FocusItem);
        }
    }

    /// <summary>
    /// Starts loading the registration popup and stores the returned object on the field;
    /// LoadRegistPopup completes the setup when loading finishes.
    /// </summary>
    public class Regist : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.MegaphoneItemRegistPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup>.Load(LoadRegistPopup);
        }

        /// <summary>
        /// Does nothing if the field object is gone by the time loading completes. Otherwise it
        /// asserts the loaded object is the one stored on the field, wires the close button and the
        /// tab handler, then enables and opens the popup.
        /// </summary>
        private static void LoadRegistPopup(NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup objectControl)
        {
            if (null == NGameObject.NObject.Static.Instance.Field)
                return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.MegaphoneItemRegistPopup);

            field.MegaphoneItemRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneItemRegistPopup.Close();
            // A single SelectTab handler is linked to the whole tab group; that handler reads
            // which tab was pressed from UIBase's shared Temp.Key.
            field.MegaphoneItemRegistPopup.Control.Tab.Link(new NGameProcess.NField.NHandler.NControl.NMegaphoneItemRegistPopup.SelectTab());

            NGameObject.NControl.MegaphoneItemRegistPopup megaphoneRegistControl = NGameObject.NObject.Static.Instance.Field.MegaphoneItemRegistPopup.Control;
            megaphoneRegistControl.Enable(true);
            megaphoneRegistControl.Open();
        }
    }

    public class Submit : NBase.NObject.IHandler
    {
        /// <summary>
        /// Item captured at construction. OnUp copies it onto the submit popup's FocusItem, which
        /// LoadCompleteUI then passes to that popup's own Submit handler.
        /// </summary>
        private Logic.NFeature.Item focusItem;
        public Submit(Logic.NFeature.Item focusItem)
        {
            this.focusItem = focusItem;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            #region 강제 블락
            Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBanTimeRecord = Logic.Static.Entity.Account.TimeRecord.ChatBan;
            // The chat-ban stock holds a ban end time; while that time is later than the server's
            // current local time, the press only shows a notice. Because the comparison is strict,
            // a ban ending at 18:00 blocks a press at 17:59 but not one at exactly 18:00.
            if (chatBanTimeRecord.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ChatBan_Default");
                return;
            }
            #endregion

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.MegaphoneItem megaphoneItem = NGameObject.NObject.Static.Instance.Field.MegaphoneItem;
            NGameObject.NControl.MegaphoneItem megaphoneItemControl = megaphoneItem.Control;

            // An empty message opens the empty-message popup and stops. The message must be
            // non-null here, since Equals is called on it.
            if (megaphoneItem.message.Equals(string.Empty))
            {
                NGameProcess.NField.NFunction.Megaphone.OpenMessageZeroPopup();
                return;
            }

            // Submitting also needs a selected item that has a flyweight; without one, the no-item
            // failure popup opens.
            if (megaphoneItem.SelItem.Flyweight == null)
            {
                NGameProcess.NField.NFunction.Megaphone.OpenFailNoItemPopup();
                return;
            }

            // 블랙리스트 처리
            Swift.Infra.NLanguage.ChattingVocabulary chatingVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
            string replaceString = string.Empty;
            // ReplaceBlackList writes the filtered text to its out parameter, and that text
            // replaces the stored message, so the length check below measures the filtered text.
            chatingVocabulary.ReplaceBlackList(megaphoneItem.message, out replaceString);
            megaphoneItem.message = replaceString;

            // Truncation runs after filtering. For example, with MaxMessageLength 40 and a
            // 45-character filtered message, Substring(0, 40) keeps the first 40 characters; a
            // message of 40 characters or fewer is left whole.
            if (megaphoneItemControl.MaxMessageLength < megaphoneItem.message.Length)
                megaphoneItem.message = megaphoneItem.message.Substring(0, megaphoneItemControl.MaxMessageLength);

            
            // If a submit popup is already loaded or loading, the press ends here, even though the
            // stored message has already been filtered and trimmed.
            if (field.MegaphoneSubmitPopup != null)
                return;

            field.MegaphoneSubmitPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Load(LoadCompleteUI);
            field.MegaphoneSubmitPopup.FocusItem = focusItem;
        }

        /// <summary>
        /// Completion callback for the submit popup. It asserts the loaded object is the stored
        /// popup, binds the close and submit buttons, passing the FocusItem that OnUp set to the
        /// new Submit handler, and opens the item variant of the popup.
        /// </summary>
        public void LoadCompleteUI(NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.MegaphoneSubmitPopup);
            field.MegaphoneSubmitPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Close();
            field.MegaphoneSubmitPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Submit(field.MegaphoneSubmitPopup.FocusItem);

            Logic.NFeature.Item focusItem = this.focusItem;
            NGameObject.NControl.MegaphoneSubmitPopup megaphoneSubmitPopup = NGameObject.NObject.Static.Instance.Field.MegaphoneSubmitPopup.Control;

            megaphoneSubmitPopup.ItemOpen();
        }
    }
}
