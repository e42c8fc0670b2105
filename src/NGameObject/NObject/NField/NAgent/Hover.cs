/*
 * Plain data holder pairing an origin point with a hidden flag.
 */
using UnityEngine;

namespace NGameObject.NObject.NField.NAgent
{
	public class Hover
	{
		public Vector3 Origin;
		public bool Hidden;
	}
}
