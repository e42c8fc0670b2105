/*
 * Holds the field map screen's state beside its loaded control. The state includes the selected
 * tab, one strategy per tab, the focused group, point and dummy, and lookup tables from world
 * entries to map points and from warps to roads. The tables start empty and are exposed only
 * through getters, so other code fills them in place and cannot replace them. Further fields hold
 * a teleport item, star force portal data, group leader data and an arrow-check flag, each with a
 * default value.
 */
using System.Collections.Generic;
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NDummy;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using NGameProcess.NField.NFunction.NRoadMap;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
    using World = Logic.NTable.NFlyweight.NWorld.World;
    public class FieldMap : AObjectControl
    {
        /// <summary>
        /// Tabs are numbered in declaration order, from Detail at 0 to StarForceField at 7.
        /// </summary>
        public enum ETab : int
        {
            Detail,
            AvailableQuest,
            ProgressQuest,
            CompleteQuest,
            Party,
            Friend,
            Guild,
            StarForceField,
        }


        public NGameObject.NControl.FieldMap Control
        {
            get
            {
                return GetControl() as NGameObject.NControl.FieldMap;
            }
        }

        public List<LocationView> ListLocation;
        
        public WorldGroup.Flyweight FocusGroup
        {
            get;
            set;
        }

        Point focusPoint = null;
        public Point FocusPoint { get { return focusPoint; } set { focusPoint = value; } }
        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight focusDummy = null;
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight FocusDummy { get { return focusDummy; } set { focusDummy = value; } }
        /// <summary>
        /// Keyed by world flyweight. Dictionary keys are unique, so each world entry maps to at
        /// most one map point.
        /// </summary>
        Dictionary<World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> pointTree = new Dictionary<global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point>();
        public Dictionary<World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> PointTree { get { return pointTree; } } 
        /// <summary>
        /// Keyed by warp flyweight. Each warp maps to at most one road drawn on the map.
        /// </summary>
        Dictionary<global::Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road> roadTree = new Dictionary<global::Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road>();
        public Dictionary<global::Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road> RoadTree { get { return roadTree; } } 

        /// <summary>
        /// The map starts on the Detail tab.
        /// </summary>
        ETab tab = ETab.Detail;
        public ETab Tab { get { return tab; } set { tab = value; } }
        /// <summary>
        /// Strategies are looked up by tab. The dictionary starts empty, so a strategy must be
        /// added for a tab before it is looked up.
        /// </summary>
        Dictionary<ETab, IStrategy> dicStrategy = new Dictionary<ETab, IStrategy>();
        public Dictionary<ETab, IStrategy> DicStrategy { get { return dicStrategy; } }
        public global::Logic.NFeature.Item TeleportItem { get; set; }
        public bool IsStarForce = false;
        public string StarForcePortalName;
        public string GroupLeaderName = string.Empty;
        public ulong GroupLeaderCharNo;
        public bool IsArrowCheck = false;
    }
}
