/*
 * Confirms replacing the jewel in the focused suit slot with the one chosen in the change popup.
 * It needs both the before and after items and their jewel data, and it closes the popup when any
 * of them is missing. Page and slot are read from the suit's jewel group, where JewelAttach stored
 * the slot before opening this popup. The replacement is sent as a bag-to-deck move of the after
 * item.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using Logic.NFeature;
    using Static = NGameObject.NObject.Static;


    public class JewelChangeConfirm : NBase.NObject.IHandler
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
            if (null == field.JewelChangePopup)
            {
                // Without the popup there is nothing to close, so this case returns instead of
                // calling CloseJewelChangePopup.
                return;
            }
            if ((null == field.JewelChangePopup.beforeItem) || (null == field.JewelChangePopup.afterItem))
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelChangePopup();
                return;
            }
            if (true == field.JewelChangePopup.beforeItem.Base.Flyweight.Jewel.Null)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelChangePopup();
                return;
            }
            if (true == field.JewelChangePopup.afterItem.Base.Flyweight.Jewel.Null)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelChangePopup();
                return;
            }

            byte page = ((byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusPage);
            // The cast to byte recovers the slot value that JewelAttach stored from its int
            // slot_index.
            byte slot_index = (byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusSlot;
            Logic.NFeature.NProperty.JewelDeck.Slot s = Logic.Static.Entity.User.JewelDeck.GetSlot(page, slot_index);

            if (null == s)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelChangePopup();
                return;

            }

            // Only the after item's number is sent; the command receives no reference to the item
            // currently in the slot.
            ICommand c = new Logic.NPerform.NGame.NItem.QA_MoveFromBagToJewelDeck(field.JewelChangePopup.afterItem.Base.ItemNo, page, slot_index);
            c.Execute();


        }
        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
