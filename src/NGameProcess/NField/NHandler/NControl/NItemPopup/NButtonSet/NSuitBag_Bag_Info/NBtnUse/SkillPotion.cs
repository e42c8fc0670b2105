/*
 * Sends QA_UseSkillPotion with the popup item's number on release of the use button, provided the
 * player's level is at least the skill potion's required level. A lower level instead shows the
 * UsePotion_NotEnoughLevel message with the required level filled in.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction;
    using ClientLogic.Table.NFlyweight.NLanguage;


    public class SkillPotion : NBase.NObject.IHandler
    {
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
            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;

            int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // For example, with a required level of 45, a level-44 player returns early, while
            // level 45 or above goes on to send.
            if (myLevel < iteminfo.ItemFlyweight.SkillPotion.Level)
            {
                string name = "UsePotion_NotEnoughLevel";
                // The system message entry supplies only the message type; the text comes from the
                // language entry of the same name, formatted with the skill potion's level.
                SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                string msg = string.Format(language.Msg.Value, iteminfo.ItemFlyweight.SkillPotion.Level);
                //채팅메시지 출력
                NFunction.NUI.SystemMessage.Notify(msg, msgType);
                return;
            }


            Logic.NPerform.NGame.NItem.QA_UseSkillPotion.Send(iteminfo.ItemFeature.Base.ItemNo);
        }
    }
}
