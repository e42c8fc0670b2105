/*
 * Moves a bag item into a jewel deck slot when a slot is picked from the item popup. OnUp checks,
 * in turn, the item popup, a jewel item, the suit and jewel-attach controls, an existing empty
 * slot and the player level. Each failed check except the level check closes every item popup. The
 * deck is the suit control's focused jewel page and the slot comes from the shared Temp.Key. The
 * move request is sent only after all checks pass.
 */
using Logic.NFeature;
using Logic.NPerform.NGame.NItem;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NJewelAttach
{
    public class JewelAttach : NBase.NObject.IHandler
    {
        private Info info;
        
        public JewelAttach(Info info)
        {
            this.info = info;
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
            var logic = Static.Instance.Field;
            if (null == logic.ItemPopup) {
                ItemPopup.CloseAll();
                return;
            }

            Item item = this.info.ItemFeature;
            if (null == item) {
                ItemPopup.CloseAll();
                return;
            }

            // An item whose flyweight has no jewel data cannot go into a jewel slot.
            if (item.Base.Flyweight.Jewel.Null) {
                ItemPopup.CloseAll();
                return;
            }

            Field logicField = Static.Instance.Field;


            if (logicField.Suit == null) {
                ItemPopup.CloseAll();
                return;
            }
            if (logicField.JewelAttach == null) {
                ItemPopup.CloseAll();
                return;
            }
            
            // 장착할 슬롯 정보를 가져옴
            byte deckIndex = (byte)(logicField.Suit.Control.suit.JewelGroup.FocusPage);
            // Temp.Key holds the picked slot as an int. It is written back as the focused slot
            // before any slot check runs.
            int slotIndex = (int)UIBase.NComponent.Static.Instance.Temp.Key;
            Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusSlot = slotIndex;
            Logic.NFeature.NProperty.JewelDeck.Slot slot = Logic.Static.Entity.User.JewelDeck.GetSlot(deckIndex, (byte)slotIndex);
            
            // 슬롯이 없으면 닫기
            if (null == slot) {
                ItemPopup.CloseAll();
                return;
            }
            
            // 슬롯에 장비가 있으면 닫기
            if (null != slot.item) {
                ItemPopup.CloseAll();
                return;
            }

            // 오픈레벨 제한
            int level = Logic.NConfig.Static.NLogic.Jewel.OpenLvSlot1;
            if (slotIndex == 1) {
                level = Logic.NConfig.Static.NLogic.Jewel.OpenLvSlot2;
            } else if (slotIndex == 2) {
                level = Logic.NConfig.Static.NLogic.Jewel.OpenLvSlot3;
            }

            // A level that is too low leaves the popups open and shows the required level as the
            // message argument, for example "30" for level 30.
            if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < level) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Jewel_SlotLock", level.ToString());
                return;
            }
            
            // 전송
            QA_MoveFromBagToJewelDeck.Send(item.Base.ItemNo, deckIndex, (byte)slotIndex);
        }
    }
}
