/*
 * Starts detaching a jewel from the tapped suit slot. It records the slot as the jewel group's
 * focused slot. Only when that slot exists and holds an item does it open the detach popup, whose
 * confirm handler reads the same focus.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using Logic.NPerform;
    using NBase.NObject;
    using NGameObject.NObject;
    using Swift.Infra;
    

    public class JewelDetach : IHandler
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
            int page = ((int)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusPage);
            int slot_index = ((int)UIBase.NComponent.Static.Instance.Temp.Key);
            // The focus is stored even when the slot turns out to be empty, because
            // JewelDetachConfirm reads FocusSlot rather than the temporary key.
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusSlot = slot_index;
            Logic.NFeature.NProperty.JewelDeck.Slot s = Logic.Static.Entity.User.JewelDeck.GetSlot((byte)page, (byte)slot_index);
            if (null == s)
            {
                return;
            }
            // An empty slot has nothing to detach, so no popup opens and no message is shown.
            if (null == s.item)
            {
                return;
            }
            NGameProcess.NField.NFunction.Jewel.OpenJewelDetachPopup();
        }

        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
