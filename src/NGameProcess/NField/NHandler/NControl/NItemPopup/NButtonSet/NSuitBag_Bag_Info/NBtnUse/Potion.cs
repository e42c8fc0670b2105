/*
 * Sends CQ_UsePotion with the popup item's number when the use button is released, but only when
 * the player's level reaches the potion's required level. Otherwise it shows a system message
 * built from the UsePotion_NotEnoughLevel entry and sends nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction;

    public class Potion : NBase.NObject.IHandler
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

            // The check is a strict less-than. For example, a required level of 20 lets a level-20
            // player through and stops a level-19 one.
            if (myLevel < iteminfo.ItemFlyweight.Potion.Level)
            {
                string name = "UsePotion_NotEnoughLevel";
                // The same name is looked up twice: the system message entry is used only for its
                // message type, and the language entry gives a format string that is filled with
                // the required level.
                SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                string msg = string.Format(language.Msg.Value, iteminfo.ItemFlyweight.Potion.Level);
                //채팅메시지 출력
                NFunction.NUI.SystemMessage.Notify(msg, msgType);
                return;
            }


            Logic.NPerform.NGame.NItem.CQ_UsePotion.Send(iteminfo.ItemFeature.Base.ItemNo);
        }
    }
}
