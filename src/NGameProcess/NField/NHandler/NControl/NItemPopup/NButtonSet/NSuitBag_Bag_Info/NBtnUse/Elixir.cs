/*
 * Uses an elixir from the item popup. When the player's level index is below the elixir's required
 * level, it shows a localized message with that level and stops. Otherwise it sends the use
 * request with the item number. The Info comes from the shared UI Temp.Key slot.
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
    public class Elixir : NBase.NObject.IHandler {
        public Elixir() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level;
            var elixir = info.ItemFlyweight.Elixir;

            // A strict comparison, so reaching the required level is enough. For example, a
            // requirement of 40 refuses level 39 and accepts level 40.
            if (playerLevel.Index.Value < elixir.Level) {
                var key = "UsePotion_NotEnoughLevel";
                var systemMessageTable = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance;
                var flyweight = systemMessageTable.Container.SearchCode(key);
                var messageType = flyweight.MessageType.Flyweight;

                var languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                var languageFlyweight = languageTable.Container.SearchCode(key);
                // Formats the language entry with the elixir's required level, so a placeholder in
                // the text shows that number.
                var defaultString = string.Format(languageFlyweight.Msg.Value, elixir.Level);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(defaultString, messageType);
                return;
            }

            Logic.NPerform.NGame.NItem.QA_UseElixir.Send(info.ItemFeature.Base.ItemNo);
        }
    }
}
