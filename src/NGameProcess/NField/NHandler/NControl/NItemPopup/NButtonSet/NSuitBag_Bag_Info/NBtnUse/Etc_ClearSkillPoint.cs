/*
 * Handles a skill point reset item. If skill points cannot be used, it shows a localized message
 * and stops. Otherwise it opens the skill popup in ItemReset mode. No request is sent from this
 * handler.
 */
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
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.NCommon;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class Etc_ClearSkillPoint : NBase.NObject.IHandler {
        public Etc_ClearSkillPoint() {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;

            if (false == NGameProcess.NField.NFunction.Skill.IsUseSkillPoint()) {
                var key = "Skill_NotUseSkillPoint";
                var systemMessageTable = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance;
                var flyweight = systemMessageTable.Container.SearchCode(key);
                var messageType = flyweight.MessageType.Flyweight;

                var languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                var languageFlyweight = languageTable.Container.SearchCode(key);
                // The format call is given no arguments, so the language text is used as it is.
                var defaultString = string.Format(languageFlyweight.Msg.Value);

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(defaultString, messageType);
                return;
            }

            // Opens the skill popup in ItemReset mode. The item itself is not passed on here.
            NGameProcess.NField.NFunction.Skill.OpenSkillPopup(NGameObject.NControl.SkillPopup.EType.ItemReset);
        }
    }
}
