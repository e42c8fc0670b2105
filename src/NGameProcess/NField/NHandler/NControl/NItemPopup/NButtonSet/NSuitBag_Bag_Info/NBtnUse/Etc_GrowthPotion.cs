/*
 * Uses a growth potion from the item popup. The player's level index must lie within the potion's
 * minimum and maximum levels, both inclusive. Otherwise a localized message formatted with both
 * limits is shown and nothing is sent. When the level fits, the use request is sent with the item
 * number.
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
    public class Etc_GrowthPotion : NBase.NObject.IHandler {
        public Etc_GrowthPotion() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            var growthPotion = info.ItemFlyweight.GrowthPotion;

            var currLv = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            // Both ends are allowed. With limits 10 and 50, levels 10 and 50 pass, while levels 9
            // and 51 get the message formatted with 10 and 50.
            if (currLv < growthPotion.MinLevel || currLv > growthPotion.MaxLevel) {
                var key = "UseGrowthPotion_NotEnoughLevel";
                var systemMessageTable = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance;
                var flyweight = systemMessageTable.Container.SearchCode(key);
                var messageType = flyweight.MessageType.Flyweight;

                var languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                var languageFlyweight = languageTable.Container.SearchCode(key);
                var defaultString = string.Format(languageFlyweight.Msg.Value, growthPotion.MinLevel, growthPotion.MaxLevel);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(defaultString, messageType);
                return;
            }

            Logic.NPerform.NGame.NItem.QA_UseGrowthPotion.Send(info.ItemFeature.Base.ItemNo);
        }
    }
}
