/*
 * Confirms detaching. It rebuilds page and slot from the suit's jewel group, where JewelDetach
 * stored the slot, and closes the popup if that slot no longer exists. Otherwise it sends a
 * deck-to-bag move for that slot.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using Static = NGameObject.NObject.Static;

    public class JewelDetachConfirm : IHandler
    {
        #region :: NBase.NObject.IHandler ::
        //---------------------------------------------------------------------------------------------
        public void OnDown()
        {

        }

        //---------------------------------------------------------------------------------------------
        public void OnLongDown()
        {

        }

        //---------------------------------------------------------------------------------------------
        public void OnHover()
        {
        }

        //---------------------------------------------------------------------------------------------
        public void OnUp()
        {
            Field field = Static.Instance.Field;

            byte page = ((byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusPage);
            byte slot_index = (byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusSlot;
            // The slot is looked up again at confirm time, so a slot that is gone by then closes
            // the popup instead of sending a command.
            Logic.NFeature.NProperty.JewelDeck.Slot s = Logic.Static.Entity.User.JewelDeck.GetSlot(page, slot_index);

            if (null == s)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelDetachPopup();
                return;

            }

            // The move is identified by page and slot alone, with no item number.
            ICommand c = new Logic.NPerform.NGame.NItem.QA_MoveFromJewelDeckToBag(page, slot_index);
            c.Execute();


        }
        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
