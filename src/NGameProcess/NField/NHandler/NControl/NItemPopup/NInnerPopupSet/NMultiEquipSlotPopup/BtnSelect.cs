/*
 * Handles choosing one of several suit slots for an equip item. OnUp first marks as focused the
 * suit slot whose parts code matches the item's and whose offset equals the chosen slot index. It
 * then sends the move from bag to suit for that index. Items with vehicle data are refused with a
 * message while the battler is not enabled.
 */
using Logic.NPerform.NGame.NItem;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NMultiEquipSlotPopup
{
    public class BtnSelect : NBase.NObject.IHandler
    {
        private Logic.NFeature.Item item;
        private byte slotIndex;

        public BtnSelect(byte slotIndex, Logic.NFeature.Item item)
        {
            this.slotIndex = slotIndex;
            this.item = item;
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
            Field field = Static.Instance.Field;

            // The scan stops at the first slot that matches both parts code and offset. If none
            // matches, FocusSuitItem is left unchanged.
            var enumerator = Logic.Static.Entity.User.Property.Suit.SlotTree.GetEnumerator();
            while (enumerator.MoveNext()) {
                var pair = enumerator.Current;
                Logic.NFeature.Item slotItem = pair.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight slotItemFlyweight = slotItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight slotParts = slotItemFlyweight.Equip.Parts;

                string itemPartsCode = this.item.Base.Flyweight.Equip.Parts.Code.Value;
                string slotPartsCode = slotParts.Code.Value;

                if (!itemPartsCode.Equals(slotPartsCode)) {
                    continue;
                }

                if (slotIndex != pair.Value.Offset) {
                    continue;
                }

                field.Suit.FocusSuitItem = pair.Value;
                break;
            }

            // This check runs after the focus update, so a refused vehicle item still changes the
            // focused slot.
            if (!this.item.Base.Flyweight.Vehicle.Null) {
                if (!Logic.Static.Entity.User.Property.Battler.IsEnable) {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(
                        "CannotUseAutoMove");
                    return;
                }
            }
            
            // The slot index is sent exactly as it was given at construction.
            CQ_MoveFromBagToSuit.Send(this.item.Base.ItemNo, this.slotIndex);
        }
    }
}
