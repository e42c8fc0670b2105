/*
 * Handles a tap that asks to register a buff skill for the pet in the selected deck tab. It looks
 * up the deck slot for that tab. If the pet's definition lacks the buff function, it refuses with
 * a localized system message. Otherwise it opens the buff skill shortcut popup for that slot.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class PetSkillRegist : IHandler
    {
        public PetSkillRegist()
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
            var field = NGameObject.NObject.Static.Instance.Field;
            byte selectedSlotIndex = (byte)(int)field.Suit.Control.suit.PetGroup.SelectedTab;
            Logic.NFeature.NProperty.PetDeck.Slot testSlot;

            // A deck tab with no slot entry is ignored without any message.
            if (!Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(selectedSlotIndex, out testSlot))
                return;

            if (!testSlot.item.Base.Flyweight.Pet.DummyCode.Pet.Function.Buff)
            {
                var SystemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("PetBuffSkillRegist_Not_Regist_BuffSkill");
                string resultMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PetBuffSkillRegist_Not_Regist_BuffSkill");

                NField.NFunction.NUI.SystemMessage.Notify(resultMessage, SystemMessageFlyweight.MessageType.Flyweight);
                return;
            }
            NField.NFunction.Pet.BuffSkillShortcutsRegistPopupOpen(selectedSlotIndex);
        }
    }
}
