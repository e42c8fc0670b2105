/*
 * Uses a return item from the item popup. On release of the use button it refuses, with a system
 * message, when the player's battler is disabled or the level is below the item's required level.
 * Otherwise it sends CQ_UseReturn, sets the field control's warp lock and makes the player's agent
 * stand, unless the agent is on vertical terrain.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction;
    using NGameObject.NObject.NField;


    public class Return : NBase.NObject.IHandler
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
            // This check runs before the level check, so a disabled battler reports
            // CannotUseAutoMove even when the level is also too low.
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // The check is a strict less-than, so a required level of 10 lets a level-10 player
            // through.
            if (myLevel < iteminfo.ItemFlyweight.Return.Level)
            {
                string name = "UseWarp_NotEnoughLevel";
                SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                // The language entry's format string is filled with the return item's required
                // level, and the system message entry supplies the message type.
                string msg = string.Format(language.Msg.Value, iteminfo.ItemFlyweight.Return.Level);
                //채팅메시지 출력
                NFunction.NUI.SystemMessage.Notify(msg, msgType);
                return;
            }


            Logic.NPerform.NGame.NItem.CQ_UseReturn.Send(iteminfo.ItemFeature.Base.ItemNo);

            // The warp lock is set right after the request is sent, without waiting for any reply.
            NGameObject.NObject.Static.Instance.Field.Control.SetWarpLock();

            /// <summary>
            /// 아이템을 사용하여 스탠드 호출
            /// </summary>
            var callAgent = (Logic.Static.Entity.User.Pair as NGameObject.NObject.NField.Agent);
            // On vertical terrain the stand call is skipped and the agent's current action is left
            // unchanged; elsewhere the agent stands facing its base direction.
            if (!callAgent.ActionNew.Walker.Terrain.IsVertical)
            {
                NFunction.Action.SetStand(callAgent, callAgent.ActionNew.BaseDirection, 0);
            }
        }


    }
}
