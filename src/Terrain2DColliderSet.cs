using UnityEngine;

/// <summary>
/// The ground of a world's terrains, looked up in the collision grid of the loaded map
/// (NPhysics.NMatrix.Static.Map).
/// </summary>
public class Terrain2DColliderSet : MonoBehaviour
{
	/// <summary>
	/// Ground height at x on the terrain of that index: on a slope the slope's height, elsewhere the
	/// height of the terrain's cell in that column. y stays 0 when the terrain has neither.
	/// </summary>
	public void GetColliderPointYOnPlayer(int terrainIndex, int x, out float y)
	{
		y = 0f;
		NPhysics.NMatrix.Terrain terrain = NPhysics.NMatrix.Static.Map.Get((ushort)terrainIndex);
		if (null == terrain)
		{
			return;
		}

		int groundY;
		if (terrain.InterpolateSlope(x, out groundY) || NPhysics.NMatrix.Static.Command.FindY(terrain, x, out groundY))
		{
			y = groundY;
		}
	}
}
