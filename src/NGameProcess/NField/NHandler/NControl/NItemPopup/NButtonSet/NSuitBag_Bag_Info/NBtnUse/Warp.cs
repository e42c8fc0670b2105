/*
 * Uses a warp item from the item popup. On release of the use button, it stops with a system
 * message when the player's battler is disabled or the level is below the warp's required level.
 * When both checks pass, it sends CQ_UseWarp, sets the field control's warp lock and, unless the
 * agent is on vertical terrain, switches the agent to a standing action.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction;
    using NGameObject.NObject.NField;


    public class Warp : NBase.NObject.IHandler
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
            // The battler check comes first, so when both checks would fail only CannotUseAutoMove
            // is shown.
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            if (myLevel < iteminfo.ItemFlyweight.Warp.Level)
            {
                // The message text is the language entry's format string filled with the warp's
                // required level, for example 15 when the item needs level 15.
                string name = "UseWarp_NotEnoughLevel";
                SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                string msg = string.Format(language.Msg.Value, iteminfo.ItemFlyweight.Warp.Level);
                //채팅메시지 출력
                NFunction.NUI.SystemMessage.Notify(msg, msgType);
                return;
            }


            Logic.NPerform.NGame.NItem.CQ_UseWarp.Send(iteminfo.ItemFeature.Base.ItemNo);

            // The lock is set right after sending, before any reply to CQ_UseWarp.
            NGameObject.NObject.Static.Instance.Field.Control.SetWarpLock();

            /// <summary>
            /// 아이템을 사용하여 스탠드 호출
            /// </summary>
            var callAgent = (Logic.Static.Entity.User.Pair as NGameObject.NObject.NField.Agent);
            // Vertical terrain skips the stand call and leaves the agent's current action as it
            // is.
            if (!callAgent.ActionNew.Walker.Terrain.IsVertical)
            {
                // The agent stands facing its base direction.
                NFunction.Action.SetStand(callAgent, callAgent.ActionNew.BaseDirection, 0);
            }
        }


    }
}
