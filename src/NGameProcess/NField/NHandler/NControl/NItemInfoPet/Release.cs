/*
 * Takes the focused pet item out of the pet deck. It finds the item's slot by reference, sends a
 * rescission request when that slot holds a pet agent, and sends the move-to-bag request. It then
 * disables, unloads and clears the item info popup.
 */
using Logic.NFeature;
using Logic.NPerform.NGame.NItem;
using Logic.NTable.NFlyweight.NCharacter;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPet
{
    public class Release : IHandler
    {
        public Release()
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
            Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
            if (item == null)
            {
                return;
            }

            // -1 marks not found, and the search takes the offset of the slot whose item is this
            // same reference. If no slot holds it, nothing is sent and the popup stays open.
            int slotIndex = -1;
            foreach (Logic.NFeature.NProperty.PetDeck.Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (slot.item == item)
                {
                    slotIndex = slot.offset;
                    break;
                }
            }
            if (0 > slotIndex)
            {
                return;
            }

            Logic.NFeature.NProperty.PetDeck.Slot resultSlot = null;
            bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue((byte)slotIndex, out resultSlot);
            // When the slot has a pet agent, the rescission request goes out before the move
            // request, and both are sent in this one call.
            if (result == true)
            {
                if (resultSlot.petAgent != null)
                {
                    CQ_RescissionPet.Send((byte)slotIndex);
                }
            }
            CQ_MoveFromPetDeckToBag.Send(System.Convert.ToByte(slotIndex));

            // The popup control is disabled before the focus item is cleared and the popup is
            // unloaded.
            NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
            NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem = null;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;
        }
    }
}
