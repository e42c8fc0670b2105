/*
 * Holds world map view state: the focused world group and group set, the selected tab, points
 * keyed by world group flyweight, and one strategy per tab. It mirrors FieldMap with its own ETab,
 * and its dictionaries are created once and handed out directly for callers to fill.
 */
using System.Collections.Generic;
using NGameProcess.NField.NFunction.NWorldMap;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NMapSet
{
	public class WorldMap
	{
		public enum ETab
		{
			Detail = 0,
			AvailableQuest = 1,
			ProgressQuest = 2,
			CompleteQuest = 3,
			Party = 4,
			Friend = 5,
			Guild = 6,
		}

		public Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight FocusWorldGroup { get; set; }
		public Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight FocusWorldGroupSet { get; set; }
		private Dictionary<Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight, NWorldMap.Point> pointTree = new Dictionary<Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight, NWorldMap.Point>();

		private ETab tab;
		private Dictionary<ETab, IStrategy> dicStrategy = new Dictionary<ETab, IStrategy>();

		public WorldMap()
		{
		}

		public Dictionary<Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight, NWorldMap.Point> PointTree
		{
			get
			{
				return this.pointTree;
			}
		}

		public ETab Tab
		{
			get
			{
				return this.tab;
			}

			set
			{
				this.tab = value;
			}
		}

		public Dictionary<ETab, IStrategy> DicStrategy
		{
			get
			{
				return this.dicStrategy;
			}
		}
	}
}
