/*
 * Plain data for one atlas sprite: pixel size, four UVs and corner offsets.
 */
using UnityEngine;

namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	public class Sprite
	{
		public float width;
		public float height;
		public Vector2[] uvs;
		public Vector3[] toConer;
	}
}
