/*
 * Switches the pet deck to the tab keyed by the shared Temp.Key value. It updates the tab visuals,
 * the stored selection and the deck slot display.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class SelectSlotTab : IHandler
    {
        public SelectSlotTab()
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
            NGameObject.NControl.NTransactionSet.Pet.ETab tab = ( NGameObject.NControl.NTransactionSet.Pet.ETab )( int ) UIBase.NComponent.Static.Instance.Temp.Key;
            NGameObject.NControl.NTransactionSet.Pet pet = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;

            // Tapping the tab that is already selected returns early, so the deck slot display is
            // not reset.
            if( pet.SelectedTab == tab )
                return;

            pet.SlotTab.Change( ( int )tab );
            pet.SelectedTab = tab;

            NField.NFunction.Pet.ResetPetDeckSlot( ( byte )( int )( tab ) );
        }
    }
}
