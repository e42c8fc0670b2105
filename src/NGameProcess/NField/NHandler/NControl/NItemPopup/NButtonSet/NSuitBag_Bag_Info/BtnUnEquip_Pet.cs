/*
 * Handles two unequip buttons for pets. BtnUnEquip_Pet finds the pet deck slot that holds the
 * popup's item and sends the requests to take it back to the bag. BtnUnEquip_PetEquip never sends
 * a request and only shows a notice.
 */
using Swift;
using UIBase;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NBag;
using Logic.NFeature;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction.NItemPopup;
using Logic.NPerform.NGame.NItem;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info {
    public class BtnUnEquip_Pet : NBase.NObject.IHandler {
        NGameObject.NControl.NItemPopup.NData.Info info;

        public BtnUnEquip_Pet(NGameObject.NControl.NItemPopup.NData.Info info) {
            this.info = info;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var itemFeature = this.info.ItemFeature;
            if (itemFeature == null) {
                return;
            }

            // Searches all slots for the same item object by reference. -1 means the item is not
            // in the pet deck, and the handler then returns without sending anything.
            var findOffset = -1;
            foreach (var slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values) {
                if (slot.item == itemFeature) {
                    findOffset = slot.offset;
                    break;
                }
            }

            if (0 > findOffset) {
                return;
            }

            Logic.NFeature.NProperty.PetDeck.Slot findPetDeckSlot;
            // When the slot has a pet agent, the rescission request is sent before the move
            // request, so the pet is released before its item leaves the deck.
            if (Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue((byte)findOffset, out findPetDeckSlot)) {
                if (findPetDeckSlot.petAgent != null) {
                    CQ_RescissionPet.Send((byte)findOffset);
                }
            }

            // The move is requested whether or not an agent was present. The popup is then closed
            // without waiting for a reply.
            CQ_MoveFromPetDeckToBag.Send((byte)findOffset);

            ItemPopup.Close();
        }
    }

    /// <summary>
    /// Always refuses. The only effect is the system message under the given key.
    /// </summary>
    public class BtnUnEquip_PetEquip : NBase.NObject.IHandler {
        public BtnUnEquip_PetEquip() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_PetEquip_CantUnEquip");
        }
    }
}
