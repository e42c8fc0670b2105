/*
 * Equips the item shown in the quick equip display. OnUp captures the manager's visible compared
 * info and starts the quick equip effect, with CallbackEffect as its callback. The callback acts
 * only when the animation reports Finish. It then counts the user's suit slots that hold the same
 * part, picks a target offset and sends a bag-to-suit move request. Last, it hides the effect and
 * closes the display.
 */
using System;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class QuickEquipConfirm : NBase.NObject.IHandler
    {
        /// <summary>
        /// Captured in OnUp and read later by CallbackEffect, so the item equipped is the one that
        /// was visible when the button was released.
        /// </summary>
        private NGameObject.NObject.NField.QuickEquipManager.ComparedInfo focusInfo;

        public QuickEquipConfirm() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            var rField = NGameObject.NObject.Static.Instance.Field;
            this.focusInfo = rField.QuickEquipManager.VisibleInfo;
            if (null == this.focusInfo)
                return;

            NGameProcess.NField.NFunction.NUI.MainInterface.ShowQuickEquipEffect(this.CallbackEffect);
        }

        public void CallbackEffect(UIBase.NComponent.CUIPackedSprite.EAnimState state)
        {
            if (state != UIBase.NComponent.CUIPackedSprite.EAnimState.Finish)
                return;

            byte equippedNumOfSlot = 0;
            byte equippedCount = 0;
            // One flag per suit offset, 0 to 3. Every slot offset met in the loop must be below 4,
            // or indexing checkSlot throws.
            byte[] checkSlot = new byte[4];
            for (int i = 0; i < 4; i++)
                checkSlot[i] = 0;

            var rField = NGameObject.NObject.Static.Instance.Field;
            foreach(var rSlot in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                var rItem = rSlot.Value.Item;
                var rItemFlyweight = rItem.Base.Flyweight;
                var rPartsFlyweight = rItemFlyweight.Equip.Parts;

                // Only slots whose part code matches the focused item's part are counted and
                // flagged.
                string focusInfoCode = this.focusInfo.Parts.Code.Value;
                string code = rPartsFlyweight.Code.Value;
                if(!focusInfoCode.Equals(code))
                    continue;
                
                var rEquippedMounted = rField.ComparedEquip.GetItem(rPartsFlyweight);
                if (null != rEquippedMounted)
                {
                    if (rSlot.Value.Item == rEquippedMounted.Item)
                    {
                        // Remembers the offset holding the item the comparison returns. It is used
                        // when every slot for the part is full, and stays 0 if no slot matches.
                        equippedNumOfSlot = rSlot.Value.Offset;
                    }
                }
                checkSlot[rSlot.Value.Offset] = 1;
                equippedCount++;
            }

            if("Pendant" == focusInfo.Parts.Code.Value)
            {
                // Pendants use offsets 0 and 1. With fewer than two equipped, the first free one
                // is chosen; a pendant at 0 gives slot 1.
                if (equippedCount < 2)
                {
                    byte setSlotNum = 0;
                    for (byte i = 0; i < 2; i++)
                    {
                        if (0 == checkSlot[i])
                        {
                            setSlotNum = i;
                            break;
                        }
                    }
                    
                    Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(focusInfo.ItemNo, setSlotNum);
                }
                else
                {
                    Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(focusInfo.ItemNo, equippedNumOfSlot);
                }
            }
            else if("Ring" == focusInfo.Parts.Code.Value)
            {
                // Rings use offsets 0 to 3. Rings at 0 and 2 give flags 1,0,1,0 and pick slot 1;
                // with four rings equipped, the compared ring is replaced.
                if (equippedCount < 4)
                {
                    byte setSlotNum = 0;
                    for (byte i = 0; i < 4; i++)
                    {
                        if (0 == checkSlot[i])
                        {
                            setSlotNum = i;
                            break;
                        }
                    }

                    Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(focusInfo.ItemNo, setSlotNum);
                }
                else
                {                    
                    Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(focusInfo.ItemNo, equippedNumOfSlot);
                }
            }
            else
            {
                // Any other part is sent to offset 0.
                Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(focusInfo.ItemNo, 0);
            }

            NGameProcess.NField.NFunction.NUI.MainInterface.HideQuickEquipEffect();
            NGameProcess.NField.NFunction.NUI.MainInterface.CloseQuickEquip();
        }
    }
}
