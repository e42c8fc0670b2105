using UnityEngine;

/// <summary>
/// Size of a world's tile map in position units, set on the world object; the world takes its map
/// size from it and SimpleBackgroundScroll its scroll range.
/// </summary>
public class TileMapInfo : MonoBehaviour
{
	public int m_Width;
	public int m_Height;
}
