/*
 * Opens the pet feed popup for the pet in the selected deck tab. OnUp stops on the SlotMax tab, an
 * empty slot, a pet with no next level, or an already open popup. Otherwise it loads the popup and
 * stores the deck slot and its index on it. Both load callbacks read these stored values to set
 * the control's slot offset and refresh the contents. The overload taking a raw object also runs
 * the field's generic UI load step first and applies the common font.
 */
using NBase.NObject;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class UpgradePet : IHandler
    {
        public UpgradePet()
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
            NGameObject.NControl.NTransactionSet.Pet pet = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;

            // SlotMax is not a real deck tab, so there is no slot to feed.
            if( pet.SelectedTab == NGameObject.NControl.NTransactionSet.Pet.ETab.SlotMax )
                return;

            byte slotIndex = ( byte )( int )pet.SelectedTab;

            Logic.NFeature.NProperty.PetDeck.Slot slot;
            // The returned bool is ignored. A missing entry leaves slot null, which the next check
            // catches.
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue( slotIndex, out slot );

            if( slot == null )
                return;

            if( slot.item.Pet.PetLevel.Next == null )
            { //펫 만렙 처리
                NField.NFunction.NUI.SystemMessage.Notify("Pet_CanNotFeed");
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;

            if( field.PetFeedPopup != null )
                return;
                
            field.PetFeedPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetFeedPopup>.Load( LoadComplete ); 
            // The load callbacks read the slot and its index from the popup.
            field.PetFeedPopup.slot = slot;
            field.PetFeedPopup.slotIndex = slotIndex;
        }

        void LoadComplete( NGameObject.NObject.NField.NControl.PetFeedPopup objectControl )
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert( objectControl == field.PetFeedPopup );

            field.PetFeedPopup.Control.Enable( true );
            field.PetFeedPopup.Control.OkButton.Handler = new NField.NHandler.NControl.NPetFeedPopup.Ok();
            field.PetFeedPopup.Control.CancelButton.Handler = new NField.NHandler.NControl.NPetFeedPopup.Cancel();
            
            NGameObject.NControl.PetFeedPopup o;
            o = NGameObject.NObject.Static.Instance.Field.PetFeedPopup.Control;
            // The control gets the slot's offset, while the refresh below uses the index derived
            // from the tab.
            o.SlotIndex = field.PetFeedPopup.slot.offset;

            NGameProcess.NField.NFunction.Pet.RefreshFeedPopup( field.PetFeedPopup.slotIndex );
        }

        void LoadComplete( UnityEngine.Object obj, NGameObject.NResource.IContext context )
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            field.LoadCompleteUI( obj, context );
            field.PetFeedPopup.Control.Enable( true );
            field.PetFeedPopup.Control.OkButton.Handler = new NField.NHandler.NControl.NPetFeedPopup.Ok();
            field.PetFeedPopup.Control.CancelButton.Handler = new NField.NHandler.NControl.NPetFeedPopup.Cancel();
            
            NGameObject.NControl.PetFeedPopup o;
            o = NGameObject.NObject.Static.Instance.Field.PetFeedPopup.Control;
            o.SlotIndex = field.PetFeedPopup.slot.offset;

            NGameProcess.NField.NFunction.Pet.RefreshFeedPopup( field.PetFeedPopup.slotIndex );
            Common.SetFont( field.PetFeedPopup.Control );
        }
    }
}
