/*
 * Opens the road map for the group of a tapped world-map point. A point with no group does
 * nothing, and a group without world elements shows a message. Otherwise the world map closes and
 * the road map opens on that group together with the player's current world. Its tab follows the
 * world map's tab, and the field-map buttons switch to the road-map state.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NWorldMap;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using Function = NGameProcess.NField.NFunction;
using Point = NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    public class TouchPoint : IHandler
    {
        /// <summary>
        /// The world-map point whose group is opened. It is set by the constructor and read on each
        /// release.
        /// </summary>
        private Point point;

        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public TouchPoint(Point point)
        {
            this.point = point;
        }

        #endregion

        #region IHandler

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            if (point.GroupFlyweight == null) return;
            if (point.GroupFlyweight.WorldElements.Count == 0) // 지역 정보가 존재하지 않으면
            {
                SystemMessage.Notify("WorldMap_InexactlyRegion");
                return;
            }

            Field field = Static.Instance.Field;
            Function.WorldMap.Close();

            // The world map's tab number is reused as the field-map tab for the road map. The
            // world map's tab is then reset to Detail.
            int tab = (int)field.WorldMap.Tab;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.Static.Entity.User.Property.World.Flyweight;
            Function.RoadMap.Open(point.GroupFlyweight, world);
            Function.RoadMap.ChangeTab((NGameObject.NObject.NField.NControl.FieldMap.ETab)tab);
            Function.RoadMap.UpdateInfo((NGameObject.NObject.NField.NControl.FieldMap.ETab)tab, world);
            field.WorldMap.Tab = NGameObject.NObject.NField.NControl.WorldMap.ETab.Detail;
            Function.RoadMap.SetPointNameTag(true);
            
            global::NGameObject.NControl.FieldMap fieldMap = field.FieldMap.Control;
            fieldMap.WorldMapButton.SetState(false, true);
            fieldMap.RoadMapButton.SetState(true, true);
        }

        #endregion
    }
}
