/*
 * Uses a buff potion from the item popup. When the player's level index is below the potion's
 * required level, it shows a localized message formatted with that level and stops. Otherwise it
 * sends the use request with the item number. The Info comes from the shared UI Temp.Key slot.
 */
using System;
using Swift;
using UIBase;
using NGameObject.NControl.NItemPopup.NData;

using ClientLogic.Table.NFlyweight.NMessage;


using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NTable.NFlyweight.NBag;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NItemPopup;
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class BuffPotion : NBase.NObject.IHandler {
        public BuffPotion() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level;
            var buffPotion = info.ItemFlyweight.BuffPotion;

            // Equal level passes. For example, a required level of 20 lets level 20 use the
            // potion, and level 19 gets the message formatted with 20.
            if (playerLevel.Index.Value < buffPotion.Level) {
                var key = "UsePotion_NotEnoughLevel";
                var systemMessageTable = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance;
                // The message type comes from the system message table and the text from the
                // language table, both looked up by the same key.
                var flyweight = systemMessageTable.Container.SearchCode(key);
                var messageType = flyweight.MessageType.Flyweight;

                var languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                var languageFlyweight = languageTable.Container.SearchCode(key);
                var defaultString = string.Format(languageFlyweight.Msg.Value, buffPotion.Level);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(defaultString, messageType);
                return;
            }

            Logic.NPerform.NGame.NItem.CQ_UseBuffPotion.Send(info.ItemFeature.Base.ItemNo);
        }
    }
}
