namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using WorldMapControl = NGameObject.NObject.NField.NControl.WorldMap;
    using Point = NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point;

    /// <summary>
    /// The world map: the world groups of one region set, each a point on the map. RoadMap loads
    /// it with the road map into Field.WorldMap; these calls work on that window.
    /// </summary>
    public static class WorldMap
    {
        private static WorldMapControl GetWorldMap()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.WorldMap || null == field.WorldMap.Control)
                return null;
            return field.WorldMap;
        }

        /// <summary>
        /// Shows the region set. Its groups are the map's points whose tag is the group's code;
        /// reopening the same set keeps them.
        /// </summary>
        public static void Open(Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight worldGroupSet)
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null == worldMap || null == worldGroupSet)
                return;

            // The road map steps aside for the world map.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.FieldMap && null != field.FieldMap.Control)
                field.FieldMap.Control.Disable();

            NGameObject.NControl.WorldMap control = worldMap.Control;
            control.Enable(true);
            control.ConnectingChannel.SetText(Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex.ToString(), false);

            if (worldMap.FocusWorldGroupSet == worldGroupSet)
                return;
            worldMap.FocusWorldGroupSet = worldGroupSet;

            worldMap.PointTree.Clear();
            Dictionary<string, Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight> groupTree = new Dictionary<string, Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight>();
            foreach (var element in worldGroupSet.WorldGroupElements)
            {
                var group = element.Flyweight.Flyweight;
                if (null != group)
                    groupTree[group.Code.Value] = group;
            }

            foreach (NGameObject.NControl.NWorldMap.Point pointObject in control.PointContainer.GetComponentsInChildren<NGameObject.NControl.NWorldMap.Point>(true))
            {
                Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight group = null;
                bool inSet = null != pointObject.Tag && groupTree.TryGetValue(pointObject.Tag, out group);
                pointObject.gameObject.SetActive(inSet);
                if (false == inSet)
                    continue;

                Point point = new Point(group, pointObject);
                pointObject.Button.Handler = new NHandler.NControl.NMapSetWorldMap.TouchPoint(point);
                worldMap.PointTree[group] = point;
            }
            UpdateLocation(Logic.Static.Entity.User.Property.World.Flyweight.WorldGroup);
        }

        public static void Close()
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null != worldMap)
                worldMap.Control.Disable();
        }

        /// <summary>
        /// The channel moved: the loaded map shows the channel now connected.
        /// </summary>
        public static void RefreshChannel()
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null != worldMap)
                worldMap.Control.ConnectingChannel.SetText(Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex.ToString(), false);
        }

        /// <summary>
        /// The tab's strategy draws its marks; the other tabs' marks go first.
        /// </summary>
        public static void ChangeTab(WorldMapControl.ETab tab)
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null == worldMap)
                return;

            worldMap.Tab = tab;
            HidePointInfo();
            NWorldMap.IStrategy strategy;
            if (worldMap.DicStrategy.TryGetValue(tab, out strategy))
                strategy.TouchTab();
        }

        /// <summary>
        /// The group the player stands in twinkles; the others show as plain points.
        /// </summary>
        public static void UpdateLocation(Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight current)
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null == worldMap)
                return;

            worldMap.FocusWorldGroup = current;
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight, Point> item in worldMap.PointTree)
            {
                var type = (item.Key == current) ? NGameObject.NControl.NWorldMap.Point.EType.Twinkle : NGameObject.NControl.NWorldMap.Point.EType.Blue;
                item.Value.PointObject.SetType(type);
            }
        }

        /// <summary>
        /// Every point's name tag shows the group's title, or is hidden.
        /// </summary>
        public static void SetPointNameTag(bool active)
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null == worldMap)
                return;

            foreach (KeyValuePair<Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight, Point> item in worldMap.PointTree)
            {
                var table = item.Key.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight;
                if (null != table)
                    item.Value.PointObject.Name.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(table.Title.Value), false);
                item.Value.PointObject.Name.gameObject.SetActive(active);
            }
        }

        public static void HidePointInfo()
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null == worldMap)
                return;

            foreach (Point point in worldMap.PointTree.Values)
                point.PointObject.ExpressIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// The mark a tab puts on its points; each strategy shows it where it applies.
        /// </summary>
        public static void SetPointExpress(string iconName)
        {
            WorldMapControl worldMap = GetWorldMap();
            if (null == worldMap)
                return;

            foreach (Point point in worldMap.PointTree.Values)
                point.PointObject.ExpressIcon.SetSprite(iconName, true);
        }
    }
}
