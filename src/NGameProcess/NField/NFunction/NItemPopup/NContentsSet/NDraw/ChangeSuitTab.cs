/*
 * Switches the suit window to the tab that matches the item type shown in the popup: Equip goes to
 * tab 0, EquipCash to tab 1 and Pet to tab 2. Other popup types, PetEquip included, change
 * nothing. Setting does nothing and always returns true, so all the work happens in Draw. Each
 * branch returns early if the field has no suit or suit control, or if the target group is already
 * active. Otherwise it records the tab code, changes the tab index and toggles the content groups
 * directly. The pet branch also picks a pet deck slot from the user's slots and selects it.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NItemPopup.NContentsSet.NDraw
{
    public class ChangeSuitTab : IDraw
    {
        #region DrawList.IDraw
        /// <summary>
        /// Returns true without touching the popup, so this draw never hides or moves anything
        /// during setup.
        /// </summary>
        public bool Setting(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {
            return true;
        }
        public void Draw(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            // Types other than Equip, EquipCash and Pet fall through with no tab change.
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Equip)
            {
                draw_Equip(popupType, popup, info);
                return;
            }
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash)
            {
                draw_EquipCash(popupType, popup, info);
                return;
            }
            if (popupType == NGameObject.NControl.NItemPopup.Types.PopupType.Pet)
            {
                draw_Pet(popupType, popup, info);
                return;
            }
        }

        void draw_Equip(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.Suit == null) return;
            if (field.Suit.Control == null) return;
            // When the equip group is already shown the method returns early, so the current tab
            // and groups are not reset.
            if (field.Suit.Control.suit.EquipGroup.activeSelf) return;

            // suitTab의 contentGroup은 비활성화 상태였고, button클릭을 동적으로 할당하는 과정에서 
            // suitTab의 tab을 동적으로 변경해야 하지만 Tab내의 버튼클릭된 버튼의 값이 null이 된다. 이 때문에 컨텐츠 활성화를 여기서 처리한다.
            field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Equip.ToString();
            // Index 0 is paired with ETab.Equip, and the two must stay in step with each other.
            field.Suit.Control.suit.Tab.Change(0);

            field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.CashEquipGroup.SetActive(false);
            field.Suit.Control.suit.EquipGroup.SetActive(true);
            field.Suit.Control.suit.InfoObject.SetActive(true);

            field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
        }
        void draw_EquipCash(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.Suit == null) return;
            if (field.Suit.Control == null) return;
            // Checks only the group's own active flag, whereas the pet branch uses
            // activeInHierarchy and so counts the group as shown only when its parents are active
            // too.
            if (field.Suit.Control.suit.CashEquipGroup.activeSelf) return;

            // suitTab의 contentGroup은 비활성화 상태였고, button클릭을 동적으로 할당하는 과정에서 
            // suitTab의 tab을 동적으로 변경해야 하지만 Tab내의 버튼클릭된 버튼의 값이 null이 된다. 이 때문에 컨텐츠 활성화를 여기서 처리한다.
            field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Cash.ToString();
            // Index 1 is paired with ETab.Cash.
            field.Suit.Control.suit.Tab.Change(1);

            field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.CashEquipGroup.SetActive(true);
            field.Suit.Control.suit.EquipGroup.SetActive(false);
            field.Suit.Control.suit.InfoObject.SetActive(true);

            field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
        }
        void draw_Pet(NGameObject.NControl.NItemPopup.Types.PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.Suit == null) return;
            if (field.Suit.Control == null) return;
            if (field.Suit.Control.suit.PetGroup.gameObject.activeInHierarchy) return;

            // suitTab의 contentGroup은 비활성화 상태였고, button클릭을 동적으로 할당하는 과정에서 
            // suitTab의 tab을 동적으로 변경해야 하지만 Tab내의 버튼클릭된 버튼의 값이 null이 된다. 이 때문에 컨텐츠 활성화를 여기서 처리한다.
            var petGroup = field.Suit.Control.suit.PetGroup;

            field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Pet.ToString();
            // Index 2 is paired with ETab.Pet. Unlike the other branches, this one hides
            // InfoObject and also hides SwapButton.
            field.Suit.Control.suit.Tab.Change(2);
            field.Suit.Control.suit.EquipGroup.SetActive(false);
            field.Suit.Control.suit.CashEquipGroup.SetActive(false);
            field.Suit.Control.suit.InfoObject.SetActive(false);
            field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.SwapButton.gameObject.SetActive(false);

            petGroup.gameObject.SetActive(true);
            // Walks the slots in enumeration order and stops at the first slot whose offset is
            // greater than the count so far, which yields the first offset missing from the
            // sequence 0, 1, 2 and so on. For example, offsets 0 and 2 give 1, and no slots give
            // 0.
            byte selectSlotIndex = 0;
            foreach (var slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (selectSlotIndex < slot.offset)
                    break;

                ++selectSlotIndex;
            }

            // Offsets 0, 1 and 2 all present count up to 3, which wraps back to 0 here, as does
            // any larger count.
            if (3 <= selectSlotIndex)
                selectSlotIndex = 0;

            // The same index is used three times: cast to the pet tab enum, passed to
            // SlotTab.Change and passed to Pet.ResetPetDeckSlot.
            petGroup.SelectedTab = (NGameObject.NControl.NTransactionSet.Pet.ETab)selectSlotIndex;
            petGroup.SlotTab.Change(selectSlotIndex);
            Pet.ResetPetDeckSlot(selectSlotIndex);
        }

        #endregion
    }
}
