/*
 * Holds field map view state: the focused world group and point, the selected tab, and lookups
 * from world flyweights to points, from warp flyweights to roads and from tabs to strategies. The
 * dictionaries are created once and handed out directly, so callers fill and clear them in place.
 */
using System.Collections.Generic;
using NGameProcess.NField.NFunction.NRoadMap;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NMapSet
{
	public class FieldMap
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

		public Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight FocusGroup { get; set; }
		public NFieldMap.Point FocusPoint { get; set; }

		private ETab tab;

		private Dictionary<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NFieldMap.Point> pointTree = new Dictionary<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NFieldMap.Point>();
		private Dictionary<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NFieldMap.Road> roadTree = new Dictionary<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NFieldMap.Road>();
		/// <summary>
		/// At most one strategy per tab, since dictionary keys are unique.
		/// </summary>
		private Dictionary<ETab, IStrategy> dicStrategy = new Dictionary<ETab, IStrategy>();

		public FieldMap()
		{
		}

		public Dictionary<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NFieldMap.Point> PointTree
		{
			get
			{
				return this.pointTree;
			}
		}

		public Dictionary<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NFieldMap.Road> RoadTree
		{
			get
			{
				return this.roadTree;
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
