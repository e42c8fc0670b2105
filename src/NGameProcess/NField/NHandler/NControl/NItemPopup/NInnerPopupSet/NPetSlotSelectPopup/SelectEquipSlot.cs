/*
 * Handles picking a pet deck slot to receive a pet equipment item. The slot index arrives through
 * the shared Temp.Key. An index with no deck entry is ignored, and equipment whose code table
 * lacks the slot pet's equip code is refused with a message. Otherwise, the slot index is stored
 * on the item popup Info as PetEquipSlotSelect data. Then either the confirm popup opens, or the
 * replace popup when the pet already has equipment. Both Confirm handlers read that slot back when
 * sending.
 */
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet;
using NGameProcess.NField.NFunction.NUI;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetSlotSelectPopup
{
    public class SelectEquipSlot : NBase.NObject.IHandler
    {
        private NGameObject.NControl.NItemPopup.NData.Info info;

        public SelectEquipSlot(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            this.info = info;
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
            // The caller must have stored the slot as a byte in Temp.Key.
            byte slotIndex = (byte)UIBase.NComponent.Static.Instance.Temp.Key;

            Logic.NFeature.NProperty.PetDeck.Slot petSlot = null;
            // A slot index with no deck entry returns silently, with no message.
            bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out petSlot);
            if (!result) {
                return;
            }

            Logic.NFeature.Item feature = this.info.ItemFeature;
            Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight equipCode =
                petSlot.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;
            // The item's EquipCodeTree must contain the pet's equip code. A pet with no equip code
            // is refused the same way.
            if (null == equipCode || !feature.Base.Flyweight.PetEquip.EquipCodeTree.ContainsKey(equipCode)) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ItemPopup_PetEquip_WrongEquipCode");
                return;
            }

            // Both branches store identical slot data. Only the next popup differs, chosen by
            // whether the pet already holds equipment.
            if (petSlot.item.Pet.EquipItemFlyweight == null) {
                NGameObject.NControl.NItemPopup.NData.ContentsData.PetEquipSlotSelectData contentsData =
                    new NGameObject.NControl.NItemPopup.NData.ContentsData.PetEquipSlotSelectData(slotIndex);
                this.info.SetContentsData(contentsData);
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(
                    NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetEquipConfirmPopup, this.info);
            }
            else {
                NGameObject.NControl.NItemPopup.NData.ContentsData.PetEquipSlotSelectData contentsData =
                    new NGameObject.NControl.NItemPopup.NData.ContentsData.PetEquipSlotSelectData(slotIndex);
                this.info.SetContentsData(contentsData);
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(
                    NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupPetEquipReplacePopup, this.info);
            }
        }
    }
}
