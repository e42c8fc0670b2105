/*
 * Handles picking a pet deck slot for a pet item from the bag. It rejects, each with a system
 * message, an index of 3 or more, a slot whose entry has a pet agent, and a pet whose flyweight
 * equals one already in the deck. Otherwise it sends the move to the deck and closes the slot
 * select popup.
 */
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NItem;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetSlotSelectPopup
{
    public class SelectSlot : NBase.NObject.IHandler
    {
        public SelectSlot()
        {
        }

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
            byte selectIndex = (byte)UIBase.NComponent.Static.Instance.Temp.Key;

            // Valid slots are 0 to 2; for example, index 3 shows the lack-of-slot message.
            if (0 > selectIndex || selectIndex >= 3) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_PetEquip_LackQuickSlot");
                return;
            }

            Logic.NFeature.NProperty.PetDeck.Slot slot = null;
            // An empty slot passes. An occupied slot is refused only while its pet agent is set.
            if (Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(selectIndex, out slot)) {
                if (slot.petAgent != null) {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_PetEquip_CallAfterRescission");
                    return;
                }
            }

            // 같은 타입의 펫을 가지고 있을 시 장착불가.
            Field logic = NGameObject.NObject.Static.Instance.Field;
            // The item comes from the slot select popup's Info on the field object, not from this
            // handler.
            Logic.NFeature.Item checkItem = logic.ItemPopupPetSlotSelectPopup.Info.ItemFeature;
            // Every deck slot is checked, including the selected one, so a second pet with the
            // same flyweight is refused.
            foreach (var pair in Logic.Static.Entity.User.PetDeck.SlotTree.Values) {
                if (checkItem.Base.Flyweight == pair.item.Base.Flyweight) {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(
                        "ItemPopup_PetEquip_CantEquipDuplicateType");
                    return;
                }
            }
            
            // The popup closes right after sending, without waiting for any reply.
            CQ_MoveFromBagToPetDeck.Send(selectIndex, checkItem.Base.ItemNo);

            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetSlotSelectPopup);
        }
    }
}
