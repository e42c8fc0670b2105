/*
 * Toggles the pet in the user's first pet deck slot on release. A pet that is already out is
 * dismissed. Otherwise the pet is called, unless the battler is disabled, the slot is empty, the
 * item has expired or a blocking buff is active.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class CallPet1 : NBase.NObject.IHandler
    {
        public CallPet1() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
                return;

            // Fixed to slot 0; the slot tree key is a byte.
            byte slotIndex = 0;
            Logic.NFeature.NProperty.PetDeck.Slot slot;
            // TryGetValue leaves slot null when key 0 is missing, so the null check below also
            // covers an absent slot.
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out slot);
            if (null == slot)
                return;

            // A live pet agent means the pet is out, so the press dismisses it instead of calling.
            if (null != slot.petAgent)
            {
                Logic.NPerform.NGame.NItem.CQ_RescissionPet.Send(slotIndex);
                return;
            }

            if (slot.item.Period.IsExpire)
            {
                NFunction.NUI.SystemMessage.Notify("Pet_CantUseExpired");
                return;
            }

            // If the pet defines a prevent tag, any current buff with that exact tag blocks the
            // call. The object casts compare references, not values.
            Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight preventCallPetBuffTag = slot.item.Base.Flyweight.Pet.DummyCode.Pet.PreventCallPetBuffTag;
            if (null != preventCallPetBuffTag)
                foreach (var each in Logic.Static.Entity.User.Property.BuffManager.Tree)
                    if ((object)each.Value.Flyweight.Tag == (object)preventCallPetBuffTag)
                    {
                        NFunction.NUI.SystemMessage.Notify("CallPet_PreventCallPetBuffTag");
                        return;
                    }

            Logic.NPerform.NGame.NItem.CQ_CallPet.Send(slotIndex);
        }
    }
}
