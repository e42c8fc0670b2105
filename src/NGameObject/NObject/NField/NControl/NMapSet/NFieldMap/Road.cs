/*
 * Links two world flyweights to the line control object between them and answers whether a given
 * pair of worlds is the pair it joins.
 */
using NGameObject.NControl.NFieldMap;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NMapSet.NFieldMap
{
	public class Road
	{
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight relatedWorld1;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight relatedWorld2;

		private NGameObject.NControl.NFieldMap.Line lineObject;

		public Road(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight relatedWorld1, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight relatedWorld2, NGameObject.NControl.NFieldMap.Line lineObject)
		{
			this.lineObject = lineObject;
			this.relatedWorld1 = relatedWorld1;
			this.relatedWorld2 = relatedWorld2;
		}

		public NGameObject.NControl.NFieldMap.Line LineObject
		{
			get
			{
				return this.lineObject;
			}
		}

		/// <summary>
		/// Compares by reference and ignores order, so (A, B) and (B, A) both match; passing the
		/// same world twice also returns true when it is either end.
		/// </summary>
		public bool IsRelated(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world1, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world2)
		{
			if (!object.ReferenceEquals(world1, this.relatedWorld1) && !object.ReferenceEquals(world1, this.relatedWorld2))
				return false;

			if (!object.ReferenceEquals(world2, this.relatedWorld1) && !object.ReferenceEquals(world2, this.relatedWorld2))
				return false;

			return true;
		}
	}
}
