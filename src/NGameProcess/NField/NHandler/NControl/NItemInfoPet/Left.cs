/*
 * Moves the pet comparison in the item info popup to the pet in the previous deck slot, wrapping
 * around to the last slot.
 */
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPet
{
    public class Left : IHandler
    {
        public Left()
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Item focusItem = field.ItemInfoPopup.PetFocusItem;
            Item comparedItem = field.ItemInfoPopup.PetComparedItem;

            // Walks the slot tree up to the compared item, keeping the item just before it.
            // Example: slots holding A, B and C with B compared give A.
            Item prevItem = null;
            foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> slotPair in Logic.Static.Entity.User.PetDeck.SlotTree)
            {
                if (comparedItem == slotPair.Value.item)
                {
                    break;
                }
                prevItem = slotPair.Value.item;
            }
            // When the compared item sits in the first slot, or its slot item is null, the
            // comparison wraps to the item in the last slot, which is null for an empty deck.
            if (prevItem != null)
            {
                NGameProcess.NField.NFunction.NUI.NItemInfoPopup.PetInfo.ShowBagItemComparedInfo(focusItem, prevItem);
                return;
            }

            Item latestItem = null;
            foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> slotPair in Logic.Static.Entity.User.PetDeck.SlotTree)
            {
                latestItem = slotPair.Value.item;
            }

            NGameProcess.NField.NFunction.NUI.NItemInfoPopup.PetInfo.ShowBagItemComparedInfo(focusItem, latestItem);
        }
    }
}
