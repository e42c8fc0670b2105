/*
 * Handles a tap on a region point in the field map. On release it makes that point the focus,
 * fills in the region name and level label, and decides whether the auto-move button is live. It
 * also sets or clears the road-map goal, rebuilds the navigation list through the strategy for the
 * current tab, and refreshes agent info for that region. Every step reads and writes the field map
 * held by Static.Instance.Field, so that field map must be loaded before OnUp runs.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using NGameProcess.NField.NFunction;
using Function = NGameProcess.NField.NFunction;
using Point = NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
    public class TouchPoint : IHandler
    {
        /// <summary>
        /// The region point this handler acts for. It is set once by the constructor and read on
        /// every release.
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

        /// <summary>
        /// Only release does any work; down, long press and hover are left empty.
        /// </summary>
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            Field field = Static.Instance.Field;

            field.FieldMap.FocusPoint = point; // 지역 이동 포인트 설정
            // Clearing the dummy focus means a tap on a point replaces any earlier dummy
            // selection, so the steps below work on the point alone.
            field.FieldMap.FocusDummy = null;

            // The world entry's pair is cast to the client-side world table to get its name code.
            // That code is looked up in the language table, and its message becomes the region
            // name.
            ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight table = point.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight code = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(table.WorldName);
            field.FieldMap.Control.WorldName.SetText(code.Msg.Value, false);
            // When the tapped world is the one the player's star force connects to, and the player
            // has star force, the label shows the star count in place of a level; a count of 3
            // gives "<★3>".
            if (point.WorldFlyweight.StarForce.IsConnectStarForce && Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count > 0 && point.WorldFlyweight == Logic.Static.Entity.User.Property.World.Flyweight.StarForce.ConnectWorldCode)
            {
                field.FieldMap.Control.RequiredLevel.SetText("<★" + Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count + ">", false);
            }
            else
            {
                // Otherwise the label shows the world's required level, so 30 gives "LV.  30".
                string level = point.WorldFlyweight.RequiredLevel.ToString();
                field.FieldMap.Control.RequiredLevel.SetText("LV.  " + level, false);
            }
            field.FieldMap.Control.WorldInfo.SetActive(true);

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current = Logic.Static.Entity.User.Property.World.Flyweight;
            // This stays true only when the tapped world is in the auto-move list of the player's
            // world group. When the player has star force, the list comes from the connected
            // world's group, not the current one.
            bool registration = false;
            if (current.StarForce.Count > 0)
            {
                foreach (Logic.NTable.NFlyweight.NWorld.WorldGroup.WorldElement worldElement in current.StarForce.ConnectWorldCode.WorldGroup.AutoMoveList)
                {
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = worldElement.Flyweight;
                    if (world == point.WorldFlyweight)
                    {
                        registration = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (Logic.NTable.NFlyweight.NWorld.WorldGroup.WorldElement worldElement in current.WorldGroup.AutoMoveList)
                {
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = worldElement.Flyweight;
                    if (world == point.WorldFlyweight)
                    {
                        registration = true;
                        break;
                    }
                }
            }

            // Auto-move is offered only for a registered world other than the current one, and the
            // live button appears only if every portal to it can be used. Otherwise the dummy
            // button takes its place. The road-map goal is set to this point, or cleared, and the
            // icons are re-sorted.
            if (registration && current != point.WorldFlyweight)
            {
                int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
                bool isOpenAutoMove = Function.Portal.CanUseAllPortalToPlace(point.WorldFlyweight) ? true : false;
                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(isOpenAutoMove);
                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(!isOpenAutoMove);

                Function.RoadMap.SetPointGoal(point);
                Function.RoadMap.SortPointIcon();
            }
            else
            {
                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(false);
                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(true);

                Function.RoadMap.SetPointGoal(null);
                Function.RoadMap.SortPointIcon();
            }

            // This runs after the branch above, so for the star-force connected world the
            // auto-move button ends up off even if that branch turned it on.
            if (point.WorldFlyweight.StarForce.IsConnectStarForce && Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count > 0 && point.WorldFlyweight == Logic.Static.Entity.User.Property.World.Flyweight.StarForce.ConnectWorldCode)
            {
                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(false);
                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(true);
            }

            // The list is emptied first, so entries from an earlier tap don't remain when the
            // current tab's strategy fills it for this point.
            field.FieldMap.Control.NavigationList.RemoveAll();
            field.FieldMap.DicStrategy[field.FieldMap.Tab].TouchPoint(point);

            field.FieldMap.IsStarForce = false;
            field.FieldMap.StarForcePortalName = string.Empty;
            // The empty-list placeholder shows only when the strategy added no items.
            if (field.FieldMap.Control.NavigationList.ListItem.Count != 0) field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
            else field.FieldMap.Control.NavigationListEmptySet.SetActive(true);
            field.FieldMap.Control.NavigationList.Sort();
            field.FieldMap.Control.NavigationList.ResetPosition();

            Function.RoadMap.RefreshAgentList(point.WorldFlyweight);  // 날개 및 초고급 펫 정보 리프레시
        }

        #endregion
    }
}
