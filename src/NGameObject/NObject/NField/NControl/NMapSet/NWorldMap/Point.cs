/*
 * Pairs a world group flyweight with its world map point control object; both are set only in the
 * constructor and exposed read-only.
 */
using NGameObject.NControl.NWorldMap;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NMapSet.NWorldMap
{
	public class Point
	{
		private NGameObject.NControl.NWorldMap.Point pointObject;

		private Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight groupFlyweight;

		public Point(Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight groupFlyweight, NGameObject.NControl.NWorldMap.Point pointObject)
		{
			this.groupFlyweight = groupFlyweight;
			this.pointObject = pointObject;
		}

		public NGameObject.NControl.NWorldMap.Point PointObject
		{
			get
			{
				return this.pointObject;
			}
		}

		public Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight GroupFlyweight
		{
			get
			{
				return this.groupFlyweight;
			}
		}
	}
}
