/*
 * Moves a background mesh each physics step so that it scrolls in proportion to the camera's
 * position across a tile map. Start caches the mesh from this object's MeshFilter or a child's and
 * falls back to Camera.main. FixedUpdate retries the mesh lookup while it is still null. It skips
 * the step if the camera, tile map or mesh is missing.
 */
using UnityEngine;

public class SimpleBackgroundScroll : MonoBehaviour {
	
	Mesh _backgroundMesh;	
	
	public bool isEnableScrollX = true;
	public bool isEnableScrollY = false;
	
	public Camera targetCamera;
	public TileMapInfo tileMapInfo;
	
	/// <summary>
	/// Margins in world units at each edge of the mesh that are kept out of the scroll range.
	/// </summary>
	float _blankSpaceX = 650;
	float _blankSpaceY = 300;
	
	void Start() {
		if( null == _backgroundMesh ) {
			MeshFilter meshFilter = GetComponent<MeshFilter>();
			if( null != meshFilter ) {
				_backgroundMesh = meshFilter.mesh;
			}
		}
		
		if( null == _backgroundMesh ) {
			// GetComponentInChildren also searches this object; if no MeshFilter exists anywhere,
			// this throws NullReferenceException.
			_backgroundMesh = GetComponentInChildren<MeshFilter>().mesh;
		}
		
		if( null == targetCamera ) {
			targetCamera = Camera.main;
		}
	}
	
	void FixedUpdate() {
		if( null == targetCamera ) {
			return;
		}
		
		if( null == tileMapInfo ) {
			return;
		}		
		
		Mesh backgroundMesh = _backgroundMesh;
			
		if( null == backgroundMesh ) {
			MeshFilter meshFilter = GetComponent<MeshFilter>();
			if( null != meshFilter ) {
				_backgroundMesh = meshFilter.mesh;
			}
			
			if( null == _backgroundMesh ) {
				_backgroundMesh = GetComponentInChildren<MeshFilter>().mesh;
			}
			
			backgroundMesh = _backgroundMesh;
		}
		
		if( null == backgroundMesh ) {
			return;	
		}
		
		
		TileMapInfo tileInfo = tileMapInfo;
		
		
		// Coordinates are truncated to int, and an axis that is not scrolled keeps its current
		// truncated value.
		int posX = (int)this.transform.position.x;
		int posY = (int)this.transform.position.y;
		int posZ = (int)this.transform.position.z;
		
		if( isEnableScrollX ) {
			// Example: m_Width 2000, mesh width 1800 and margin 650 give a numerator of 1500.
			// Camera x 1000 gives 750 - 650 = 100, and with a local bounds min.x of -900 the
			// result is posX 1000.
			float numerator = tileInfo.m_Width - (backgroundMesh.bounds.size.x - (_blankSpaceX * 2));
			posX = (int)(targetCamera.transform.position.x * numerator / tileInfo.m_Width - _blankSpaceX - backgroundMesh.bounds.min.x);
		}
		
		if( isEnableScrollY ) {
			float numerator = tileInfo.m_Height - (backgroundMesh.bounds.size.y - (_blankSpaceY * 2));
			posY = (int)(targetCamera.transform.position.y * numerator / tileInfo.m_Height - _blankSpaceY - backgroundMesh.bounds.min.y);
		}
		
		this.transform.position = new Vector3( posX, posY, posZ );
	}
}
