/*
 * Uses an auto-hunt potion from the item popup. Checks the player's level against the potion's
 * required level, then checks the remaining auto-play charge against the configured limit. Only
 * then does it send the use request by item number. The Info is taken from the shared UI Temp.Key
 * slot, which must hold the popup Info before this handler runs.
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
    public class AutoHuntPotion : NBase.NObject.IHandler {
        public AutoHuntPotion() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            // The cast expects Temp.Key to hold the popup Info put there by other code, not a
            // string key.
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level;
            var potion = info.ItemFlyweight.AutoHuntPotion;

            // Example: a required level of 30 with a player level index of 29 refuses. The message
            // text is the language entry for the key formatted with 30, and its type comes from
            // the system message table under the same key.
            if (playerLevel.Index.Value < potion.Level) {
                var key = "UsePotion_NotEnoughLevel";
                var systemMessageTable = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance;
                var flyweight = systemMessageTable.Container.SearchCode(key);
                var messageType = flyweight.MessageType.Flyweight;

                var languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                var languageFlyweight = languageTable.Container.SearchCode(key);
                var defaultString = string.Format(languageFlyweight.Msg.Value, potion.Level);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(defaultString, messageType);
                return;
            }

            // The gap between ExpandStamina and Stamina is compared with the charge limit. When
            // the gap is at least the limit, nothing is sent.
            var remainSecond = Logic.Static.Entity.Account.ExpandStamina - Logic.Static.Entity.Account.Stamina;
            if (Logic.NConfig.Static.NLogic.Account.AutoPlayLimitChargeTimeLength <= remainSecond) {
                var limitMin = Logic.NConfig.Static.NLogic.Account.AutoPlayLimitChargeTimeLength;
                // The limit is divided by 60 for the message. For example, 7200 shows as 120.
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("AutoPlayPopup_FullCharge", limitMin / 60);
                return;
            }

            Logic.NPerform.NGame.NItem.QA_AutoHuntPotion.Send(info.ItemFeature.Base.ItemNo);
        }
    }
}
