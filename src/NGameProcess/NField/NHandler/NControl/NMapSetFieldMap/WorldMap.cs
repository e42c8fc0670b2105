using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource.NUI;
using BinaryFlyweight = Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight;
using Function = NGameProcess.NField.NFunction;
using ETab = NGameObject.NObject.NField.NControl.WorldMap.ETab;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
    /// <summary>
    /// Handler for the world map button on the region map screen. It opens the world map for the
    /// player's current world group.
    /// </summary>
    public class WorldMap : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public WorldMap() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> ' 월드 맵 ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> ' 월드 맵 ' 버튼을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> ' 월드 맵 ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> ' 월드 맵 ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            // Ignored while a world navigation effect is running, so the map cannot be swapped in
            // the middle of a move.
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld)    // 캐릭터가 이동 이펙트를 타는 도중에는 동작하지 않는다.
            {
                return;
            }
            Function.RoadMap.PartyMenuClose();
            Function.RoadMap.Close();

            BinaryFlyweight current = Logic.Static.Entity.User.Property.World.Flyweight;
            // With no world group and no star-force link, there is no world map to show. The
            // player gets a notice instead.
            if (current.WorldGroup == null && current.StarForce.Count <= 0)
            {
                SystemMessage.Notify("WorldMap_InexactlyRegion");
                return;
            }

            // A star-force area opens the group set of the world it connects to, not its own.
            if (current.StarForce.Count > 0)
            {
                Function.WorldMap.Open(current.StarForce.ConnectWorldCode.WorldGroup.WorldGroupSet);
            }
            else
            {
                Function.WorldMap.Open(current.WorldGroup.WorldGroupSet);
            }

            Field field = Static.Instance.Field;

            // The region map's tab value is cast straight to the world map's tab enum, so both
            // enums must keep the same ordering. The region map's tab is then reset to Detail.
            ETab tab = (ETab)field.FieldMap.Tab;
            Function.WorldMap.ChangeTab(tab);
            field.FieldMap.Tab = NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail;
            Function.WorldMap.SetPointNameTag(true);
            
            global::NGameObject.NControl.WorldMap worldMap = field.WorldMap.Control;
            worldMap.WorldMapButton.SetState(true, true);
            worldMap.RoadMapButton.SetState(false, true);

            Function.RoadMap.PartyListClose();
            field.FieldMap.Control.PartyListPopupObject.SetActive(false);

            Common.SetFont(worldMap);

			///////////////////////////////////////////////////////////////
			// Tapjoy
			///////////////////////////////////////////////////////////////
			global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.WorldMap);            
        }

        #endregion
    }
}
