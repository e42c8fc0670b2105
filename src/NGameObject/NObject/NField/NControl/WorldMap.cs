/*
 * Holds the world map's state: the focused world group and group set, a map from world groups to
 * points, the selected tab, and a strategy per tab. Both dictionaries live as long as the instance
 * and are exposed only by reference, so callers fill them directly.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    using WorldGroupSet = Logic.NTable.NFlyweight.NWorld.WorldGroupSet;
    using WorldGroup = Logic.NTable.NFlyweight.NWorld.WorldGroup;
    using NGameObject.NObject.NField.NControl.NMapSet.NWorldMap;
    using NGameProcess;
    using NGameProcess.NField.NFunction.NWorldMap;
    using UnityEngine;

    public class WorldMap : AObjectControl
    {
        public enum ETab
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

        new public NGameObject.NControl.WorldMap Control
        {
            get { return this.GetControl() as NGameObject.NControl.WorldMap; }
        }

        public WorldGroup.Flyweight FocusWorldGroup { get; set; }
        public WorldGroupSet.Flyweight FocusWorldGroupSet { get; set; }

        private Dictionary<WorldGroup.Flyweight, Point> pointTree = new Dictionary<WorldGroup.Flyweight, Point>();

        public Dictionary<WorldGroup.Flyweight, Point> PointTree
        {
            get { return this.pointTree; }
        }

        /// <summary>
        /// The map opens on Detail unless another tab is set.
        /// </summary>
        private ETab tab = ETab.Detail;

        public ETab Tab
        {
            get { return this.tab; }
            set { this.tab = value; }
        }

        /// <summary>
        /// Keyed by tab, so each tab holds at most one strategy; nothing in this class fills it.
        /// </summary>
        private Dictionary<ETab, IStrategy> dicStrategy = new Dictionary<ETab, IStrategy>();
        public Dictionary<ETab, IStrategy> DicStrategy
        {
            get { return this.dicStrategy; }
        }
    }
}
