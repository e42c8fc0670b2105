/*
 * Handles the buttons that call or dismiss the pet in pet-deck slots 1 and 2, and only the release
 * event does anything. CallPet2 uses SlotTree key 1 and CallPet3 uses key 2; otherwise their OnUp
 * bodies match. On release the handler first requires an enabled battler and a slot entry. A slot
 * whose pet is already out is dismissed with a rescission request. Otherwise a call request is
 * sent unless the slot's item has expired or the user carries a buff with the pet's blocking tag.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class CallPet2 : NBase.NObject.IHandler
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
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                return;
            }

            // Key 1 in PetDeck.SlotTree; CallPet3 runs the same steps on key 2.
            byte slot = 1;
            Logic.NFeature.NProperty.PetDeck.Slot petSlotData;
            // When the key is absent, TryGetValue leaves petSlotData null, so the following check
            // covers both a missing key and a stored null.
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slot, out petSlotData);
            if( petSlotData == null)
            {
                return;
            }

            // A live petAgent makes the button act as a toggle: the same press dismisses the pet,
            // and the expiry and buff checks below apply only when calling.
            if (petSlotData.petAgent != null)
            {
                Logic.NPerform.NGame.NItem.CQ_RescissionPet.Send(slot);
                return;
            }

            if (petSlotData.item.Period.IsExpire == true)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CantUseExpired");
                return;
            }

            // A null tag means the pet has no blocking buff, and the scan of active buffs is
            // skipped entirely.
            Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight tagFly = petSlotData.item.Base.Flyweight.Pet.DummyCode.Pet.PreventCallPetBuffTag;
            if (tagFly != null)
            {
                // The scan stops at the first active buff whose flyweight tag equals the pet's
                // tag, posts a notice and sends no call.
                foreach (KeyValuePair<uint, Logic.NFeature.NResult.Buff> pair in Logic.Static.Entity.User.Property.BuffManager.Tree)
                {
                    // 이미 걸려있는가?
                    if (pair.Value.Flyweight.Tag == tagFly)
                    {
                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CallPet_PreventCallPetBuffTag");
                        return;
                    }
                }
            }

            // The request is reached only when every check above has passed.
            Logic.NPerform.NGame.NItem.CQ_CallPet.Send(slot);
        }
    }

    public class CallPet3 : NBase.NObject.IHandler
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
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                return;
            }

            // Key 2 in SlotTree; the steps below mirror CallPet2, including dismissing a pet that
            // is already out instead of calling it.
            byte slot = 2;
            Logic.NFeature.NProperty.PetDeck.Slot petSlotData;
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slot, out petSlotData);
            if (petSlotData == null)
            {
                return;
            }

            if (petSlotData.petAgent != null)
            {
                Logic.NPerform.NGame.NItem.CQ_RescissionPet.Send(slot);
                return;
            }

            if (petSlotData.item.Period.IsExpire == true)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CantUseExpired");
                return;
            }

            Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight tagFly = petSlotData.item.Base.Flyweight.Pet.DummyCode.Pet.PreventCallPetBuffTag;
            if (tagFly != null)
            {
                foreach (KeyValuePair<uint, Logic.NFeature.NResult.Buff> pair in Logic.Static.Entity.User.Property.BuffManager.Tree)
                {
                    // 이미 걸려있는가?
                    if (pair.Value.Flyweight.Tag == tagFly)
                    {
                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CallPet_PreventCallPetBuffTag");
                        return;
                    }
                }
            }

            // Sent only after the battler, slot, expiry and blocking-buff checks all pass.
            Logic.NPerform.NGame.NItem.CQ_CallPet.Send(slot);
        }
    }
}
