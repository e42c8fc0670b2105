/*
 * Pairs a world flyweight with its field map point control object; both are set only in the
 * constructor and read back through getters.
 */
using NGameObject.NControl.NFieldMap;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NMapSet.NFieldMap
{
	public class Point
	{
		private NGameObject.NControl.NFieldMap.Point pointObject;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight;

		public Point(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight, NGameObject.NControl.NFieldMap.Point pointObject)
		{
			this.worldFlyweight = worldFlyweight;
			this.pointObject = pointObject;
		}

		public NGameObject.NControl.NFieldMap.Point PointObject
		{
			get
			{
				return this.pointObject;
			}
		}

		public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight WorldFlyweight
		{
			get
			{
				return this.worldFlyweight;
			}
		}
	}
}
