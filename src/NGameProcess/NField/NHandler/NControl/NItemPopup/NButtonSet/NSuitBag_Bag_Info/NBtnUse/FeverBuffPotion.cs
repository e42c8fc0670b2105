/*
 * Checks whether the player may use a fever buff potion and, if so, sends QA_UseFeverBuffPotion
 * with the item number. On release of the use button, two guards run in order. First the player
 * level is compared with the potion's required level, then the current fever point with the active
 * fever buff's maximum. A failing guard shows a system message and returns without sending.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using NUI = NGameProcess.NField.NFunction.NUI;

    public class FeverBuffPotion : NBase.NObject.IHandler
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
            // The required level is inclusive. For example, with a potion level of 30, a player at
            // level 29 is stopped here and a player at level 30 passes.
            if (myLevel < iteminfo.ItemFlyweight.FeverBuffPotion.Level)
            {
                string name = "UsePotion_NotEnoughLevel";
                SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                // The language text is a format string whose placeholder gets the potion's
                // required level; the system message entry of the same name supplies only the
                // message type.
                string msg = string.Format(language.Msg.Value, iteminfo.ItemFlyweight.FeverBuffPotion.Level);
                //채팅메시지 출력
                NUI.SystemMessage.Notify(msg, msgType);
                return;
            }

            int feverPoint = Logic.Static.Entity.User.FeverBuff.ActiveFlyweight.MaxPoint.Value;
            // A point at or above MaxPoint counts as full. For example, a point of 100 with a
            // maximum of 100 is refused and nothing is sent.
            if (feverPoint <= Logic.Static.Entity.User.FeverBuff.Point)
            {
                //채팅메시지 출력
                NUI.SystemMessage.Notify("FeverBuffPotion_GaugeIsFull");
                return;
            }


            Logic.NPerform.NGame.NItem.QA_UseFeverBuffPotion.Send(iteminfo.ItemFeature.Base.ItemNo);
        }
    }

}
