/*
 * Checks, in order, that the current world allows item teleport, that it has a world group or at
 * least one star force entry, that the player's battler is enabled, and that the item's period has
 * not expired. The first failing check shows a system message and returns. When all checks pass,
 * the item popup and the bag are closed and RoadMap.LoadUI opens the travel UI with the item
 * feature.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NMessage;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction;
    using NGameObject.NControl;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NResource;
    using Logic.NTable.NFlyweight.NWorld;
    using NGameObject.NObject.NField.NControl;


    /// <summary>
    /// 텔레포트
    /// </summary>
    public class Teleport : NBase.NObject.IHandler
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

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight myWorld = Logic.Static.Entity.User.Property.World.Flyweight;
            if (myWorld.CanUseItemTeleport == false)
            {
                NFunction.NUI.SystemMessage.Notify("Item_TeleportItem_WrongPlace");
                return;
            }

            //상세지역없음
            if (myWorld.WorldGroup == null && myWorld.StarForce.Count <= 0)
            {
                // This is reached only when the world group is null and the star force count is
                // also zero or less; either one on its own lets the teleport continue.
                NFunction.NUI.SystemMessage.Notify("WorldMap_InexactlyRegion");
                return;
            }


            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            // An item without a Period never counts as expired.
            if (iteminfo.ItemFeature.Period != null && iteminfo.ItemFeature.Period.IsExpire == true)
            {
                //채팅메시지 출력
                NFunction.NUI.SystemMessage.Notify("Item_Teleport_Expired");
                return;
            }
            // Both windows are closed before the road map UI is loaded.
            NFunction.NItemPopup.ItemPopup.Close();
            NFunction.NTransactionSet.Bag.Close();
            /// <summary>
            /// 이동UI를 연다.
            /// </summary>
            RoadMap.LoadUI(iteminfo.ItemFeature);
        }


    }
}
