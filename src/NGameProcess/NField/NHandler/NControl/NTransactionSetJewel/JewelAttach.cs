/*
 * Handles a tap on a jewel slot of the suit panel while a jewel item is focused in the item info
 * popup. It checks that the popup, its focused item, the item's jewel data, the suit panel and the
 * attach panel all exist, and it closes the attach panel when any of them is missing. It then
 * records the tapped slot as the suit's focused slot and opens the change popup if the slot is
 * already filled. For an empty slot it enforces the slot's level requirement and otherwise moves
 * the focused item from the bag into that page and slot.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using Logic.NFeature;
    using Static = NGameObject.NObject.Static;




    public class JewelAttach : IHandler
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
            if (null == Static.Instance.Field.ItemInfoPopup)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
                return;
            }
            Item item = Static.Instance.Field.ItemInfoPopup.FocusItem;
            if (null == item)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
                return;
            }
            // Items whose flyweight has no jewel data cannot be attached.
            if (true == item.Base.Flyweight.Jewel.Null)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
                return;
            }

            if (null == Static.Instance.Field.Suit)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
                return;
            }
            if (null == Static.Instance.Field.JewelAttach)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
                return;
            }

            byte page = ((byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusPage);
            // The slot number comes from the UI layer's shared temporary key. This handler holds
            // no slot of its own and relies on that key being set before OnUp runs.
            int slot_index = ((int)UIBase.NComponent.Static.Instance.Temp.Key);
            // FocusSlot is written before the slot is checked. JewelChangeConfirm later reads it
            // to find the slot whose jewel is replaced.
            NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusSlot = slot_index;
            Logic.NFeature.NProperty.JewelDeck.Slot s = Logic.Static.Entity.User.JewelDeck.GetSlot(page, (byte)slot_index);
            if (null == s)
            {
                NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
                return;

            }
            if (null != s.item) //此信稗 氓煅, 可秦 辨捞淳.
            {
                // A filled slot is not overwritten here; the change popup takes over, and its
                // confirm handler performs the move.
                NGameProcess.NField.NFunction.Jewel.OpenJewelChangePopup();
                return;
            }

            // Slot 0, and any slot other than 1 or 2, uses the first slot's level. For example, if
            // OpenLvSlot2 were 20, a level-15 player tapping slot 1 gets the Jewel_SlotLock notice
            // with "20".
            int lock_index = Logic.NConfig.Static.NLogic.Jewel.OpenLvSlot1;
            if (slot_index == 1)
            {
                lock_index = Logic.NConfig.Static.NLogic.Jewel.OpenLvSlot2;
            }
            else if (slot_index == 2)
            {
                lock_index = Logic.NConfig.Static.NLogic.Jewel.OpenLvSlot3;
            }

            if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < lock_index)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Jewel_SlotLock", lock_index.ToString());
                return;
            }



            ICommand c = new Logic.NPerform.NGame.NItem.QA_MoveFromBagToJewelDeck(item.Base.ItemNo, page, (byte)slot_index);

            c.Execute();
        }
        //---------------------------------------------------------------------------------------------
        #endregion
    }


}
