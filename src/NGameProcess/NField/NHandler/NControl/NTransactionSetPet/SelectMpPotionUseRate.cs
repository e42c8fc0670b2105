/*
 * Sends the chosen MP potion use rate, taken from the flyweight given at construction. It first
 * requires a loaded suit, a deck slot in the selected tab, and a pet whose definition enables
 * automatic MP potions. If any of these is missing, the tap is silently ignored.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class SelectMpPotionUseRate : IHandler
    {
        Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight;

        public SelectMpPotionUseRate( Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight )
        {
            this.flyweight = flyweight;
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
            if( NGameObject.NObject.Static.Instance.Field.Suit == null )
            {
                return;
            }

            byte logic_tab = (byte)( int )( NGameObject.NObject.Static.Instance.Field.Suit.suit.PetGroup.SelectedTab );

            Logic.NFeature.NProperty.PetDeck.Slot logic_slot;
            var testLogic_HashSet = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue( logic_tab, out logic_slot );

            if( testLogic_HashSet == false )
            {
                return;
            }

            if( ! logic_slot.item.Base.Flyweight.Pet.DummyCode.Pet.AutoMpPotion )
            {
                return;
            }

            Logic.NPerform.NGame.NUser.QA_MpPotionUseRate.Send( flyweight.Index.Value );
        }
    }
}
