#region 네임스페이스

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using BinaryFlyweight = Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight;
using Function = NGameProcess.NField.NFunction;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    /// <summary>
    /// Handler that switches from the world map to the detailed region map of the player's own
    /// world.
    /// </summary>
    public class RoadMap : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public RoadMap() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> '상세 정보' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> '상세 정보' 버튼을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> '상세 정보' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> '상세 정보' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld) return; // 캐릭터가 이동 이펙트를 타는 도중에는 동작하지 않는다.

            Field field = Static.Instance.Field;

            Function.WorldMap.Close();

            // The world map tab is cast to the region map's tab enum, so the two enums must stay
            // aligned. The world map tab is then reset to Detail.
            int tab = (int)field.WorldMap.Tab;
            BinaryFlyweight real = Logic.Static.Entity.User.Property.World.Flyweight;
            Function.RoadMap.Open(real.WorldGroup, real);
            Function.RoadMap.ChangeTab((NGameObject.NObject.NField.NControl.FieldMap.ETab)tab);
            Function.RoadMap.UpdateInfo((NGameObject.NObject.NField.NControl.FieldMap.ETab)tab, real);
            field.WorldMap.Tab = NGameObject.NObject.NField.NControl.WorldMap.ETab.Detail;
            Function.RoadMap.SetPointNameTag(true);

            global::NGameObject.NControl.FieldMap fieldMap = field.FieldMap.Control;
            fieldMap.WorldMapButton.SetState(false, true);
            fieldMap.RoadMapButton.SetState(true, true);

            Function.RoadMap.PartyListClose();
            field.FieldMap.Control.PartyListPopupObject.SetActive(false);
			
			///////////////////////////////////////////////////////////////
			// Tapjoy
			///////////////////////////////////////////////////////////////
			global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.RoadMap);
        }

        #endregion
    }
}
