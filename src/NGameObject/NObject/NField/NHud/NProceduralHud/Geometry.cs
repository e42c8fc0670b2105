/*
 * Holds a fixed number of quads in one Unity mesh and lets callers claim, draw and free them by
 * index. Open fills a queue of free indices and reuses the shared CommonInfo resource or starts
 * loading the prefab. LoadSuccess then builds the mesh arrays, picks an NGUI or Ez sprite cache
 * from the prefab's components and instantiates its material. AddRect takes an index, ChangeRect
 * writes four vertices, UVs and colors for it from a cached sprite, and RemoveRect collapses the
 * vertices and returns the index. LateUpdate pushes the arrays into the mesh each frame and may
 * call the manager's OnEmptyGeometry.
 */
using UnityEngine;
using NBase.NProcess;
using NBase.NObject.NFlyweight;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	public class Geometry : MonoBehaviour
	{
		/// <summary>
		/// Settings shared through CommonInfo; LoadSuccess sets its spriteCache only when it is
		/// null, so later geometries with the same info reuse the built cache.
		/// </summary>
		private Contents.CommonInfo info;
		private Vector3[] verts;
		private Color[] colors;
		private Vector2[] uvs;
		private Mesh mesh;
		/// <summary>
		/// Free rect indices in 0..rectCountPerGeom-1; a rect's four vertices start at index*4.
		/// </summary>
		private Queue<int> idleRectIndexes;
		private int renderQueue;
		private Material material;
		
		private bool vertDirty;
		private bool colorDirty;
		private bool uvDirty;
		private float lastUsedAt;
		
		
		public void Open(Contents.CommonInfo info, int renderQueue)
		{
			this.info = info;
			this.renderQueue = renderQueue;
			
			verts = null;
			colors = null;
			uvs = null;
			mesh = null;
			
			idleRectIndexes = new Queue<int>(info.rectCountPerGeom);
			for(int i=0; i<this.info.rectCountPerGeom; i++)
			{
				idleRectIndexes.Enqueue( i );
			}
			
			// An already stored resource is used at once. Otherwise the prefab load is started and
			// the component is disabled, so LateUpdate does not run against the still-null mesh
			// before LoadSuccess.
			if(null != this.info.resource)
			{
				LoadSuccess( this.info.resource );
				return;
			}
			
			var asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(this.info.prefabPath, false);
			this.info.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset, null, LoadSuccess, null, false, 1000u, false);
			enabled = false;
		}
		
		public void Close()
		{
			verts = null;
			colors = null;
			uvs = null;
			mesh = null;
			
			if(null != idleRectIndexes)
			{
				idleRectIndexes.Clear();
				idleRectIndexes = null;
			}
			
			// Unity's overloaded null check also catches a component whose object was already
			// destroyed.
			if(null == this || null == gameObject)
				return;
			
			Destroy(gameObject);
			
			if(null != material)
				Destroy(material);
		}
		
		/// <summary>
		/// Returns -1 when every rect is claimed. Indices come back in the order they were freed,
		/// so a removed index is reused on a later call.
		/// </summary>
		public int AddRect()
		{
			if(0 == idleRectIndexes.Count)
				return -1;
			
			return idleRectIndexes.Dequeue();
		}
		
		public void RemoveRect(int rectIndex)
		{
			// Zeroing all four corners collapses the quad to a point so it draws nothing; its UVs
			// and colors are left as they were.
			var firstVertex = rectIndex * 4;
			verts[firstVertex+0] = verts[firstVertex+1] = verts[firstVertex+2] = verts[firstVertex+3] = Vector3.zero;
			vertDirty = true;
			
			idleRectIndexes.Enqueue(rectIndex);
		}
		
		/// <summary>
		/// Marks every index free again without touching vertices, so quads drawn earlier stay in
		/// the mesh until overwritten.
		/// </summary>
		public void ReleaseRects()
		{
			idleRectIndexes.Clear();
			
			for(int i=info.rectCountPerGeom, rectIndex=0; rectIndex<i; rectIndex++)
			{
				idleRectIndexes.Enqueue( rectIndex );
			}
		}
		
		public void ChangeRect(int rectIndex, string spriteName, Vector3 worldPosition, float scale, Color color)
		{
			var firstVertIndex = rectIndex * 4;
			// Does nothing if no cache has been built yet or the name is unknown.
			var sprite = null != info.spriteCache ? info.spriteCache.Get(spriteName) : null;
			if(null == sprite) return;
			updateRect(firstVertIndex, sprite, worldPosition, scale, color);
		}
		
		/// <summary>
		/// Zeroes the vertices and sets transparent colors for every free index; it reads the queue
		/// without changing it.
		/// </summary>
		public void Test_ClearEmptyRects()
		{
			foreach(var rectIndex in idleRectIndexes)
			{
				var firstVert = rectIndex * 4;
				
				verts[firstVert+0] = Vector3.zero;
				verts[firstVert+1] = Vector3.zero;
				verts[firstVert+2] = Vector3.zero;
				verts[firstVert+3] = Vector3.zero;
				vertDirty = true;
				
				colors[firstVert+0] = colors[firstVert+1] = colors[firstVert+2] = colors[firstVert+3] = new Color(1,1,1,0);
				colorDirty = true;
			}
		}
		
		
		public void ChangeRect(int rectIndex, int frameIndex, string animName, Vector3 worldPosition, float scale, Color color)
		{
			var firstVertIndex = rectIndex * 4;
			// With an NguiSpriteCache this lookup always returns null, so the call draws nothing.
			var sprite = info.spriteCache.Get(frameIndex, animName);
			if(null == sprite) return;
			
			// change
			updateRect(firstVertIndex, sprite, worldPosition, scale, color);
		}
		
		/// <summary>
		/// Corner k gets the sprite's uv k and worldPosition plus scale times toConer k. For
		/// example, toConer[2] (40,-10,0) at (100,50,-50) with scale 1 lands at (140,40,-50).
		/// </summary>
		void updateRect (int firstVertIndex, Sprite sprite, Vector3 worldPosition, float scale, Color color)
		{
			var ssprite_uvs = sprite.uvs;
			uvs[firstVertIndex+0] = ssprite_uvs[0];
			uvs[firstVertIndex+1] = ssprite_uvs[1];
			uvs[firstVertIndex+2] = ssprite_uvs[2];
			uvs[firstVertIndex+3] = ssprite_uvs[3];
			uvDirty = true;
			
			var toConer = sprite.toConer;
			verts[firstVertIndex+0] = worldPosition + scale * toConer[0];
			verts[firstVertIndex+1] = worldPosition + scale * toConer[1];
			verts[firstVertIndex+2] = worldPosition + scale * toConer[2];
			verts[firstVertIndex+3] = worldPosition + scale * toConer[3];
			vertDirty = true;
			
			colors[firstVertIndex+0] = color;
			colors[firstVertIndex+1] = color;
			colors[firstVertIndex+2] = color;
			colors[firstVertIndex+3] = color;
			colorDirty = true;
		}
		
		void LateUpdate ()
		{
			// Assigns all three arrays every frame and recomputes bounds, so quads that moved are
			// not culled by old bounds.
			mesh.vertices = verts; vertDirty = false;
			mesh.colors = colors; colorDirty = false;
			mesh.uv = uvs; uvDirty = false;
			mesh.RecalculateBounds();
			
			// When every rect is free and more than five seconds have passed since lastUsedAt, the
			// manager is told; otherwise lastUsedAt is set to now.
			if(info.rectCountPerGeom <= idleRectIndexes.Count && 5f < Time.time - lastUsedAt)
			{
				info.manager.OnEmptyGeometry( this );
			}
			else
			{
				lastUsedAt = Time.time;
			}
		}
		
		
		
		
		
		
		private void LoadSuccess(NBase.NObject.Resource.GameObject resource)
		{
			var prefab = resource.UnityObject as UnityEngine.GameObject;
			if(null == prefab)
			{
				Debug.LogError("Invalid resource. Procedural HUD disabled. : " + resource.Name);
				return;
			}
			
			// Components are added only if missing, so an object that already has them is not
			// given duplicates.
			if(null == gameObject.GetComponent<MeshFilter>() )
				gameObject.AddComponent<MeshFilter>();
			
			var renderer = gameObject.GetComponent<MeshRenderer>();
			if(null == renderer)
				renderer = gameObject.AddComponent<MeshRenderer>();
			renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			renderer.receiveShadows = false;
			
			
			
			createGeometry();
			
			if(null == info.spriteCache)
			{
				// The cache type follows the atlas component on the prefab. If neither is present,
				// the method returns with no cache or material set.
				if(null != prefab.GetComponent<UIAtlas>())
					info.spriteCache = new NguiSpriteCache();
				
				else if(null != prefab.GetComponent<EzPackedSprite>())
					info.spriteCache = new EzSpriteCache();
				else
				{
					Debug.LogError("Not Exist proper atlas at : " + prefab.name);
					return;
				}
				
				info.spriteCache.Execute(prefab);
				prefab.SetActive(false);
				enabled = true;
			}
			
			var material = info.spriteCache.GetSharedMaterial();
			if(null != material)
			{
				// A per-geometry copy lets renderQueue be set without changing the shared atlas
				// material; Close destroys this copy.
				this.material = Material.Instantiate(material) as Material;
				renderer.material = this.material;
				renderer.material.renderQueue = renderQueue;
			}
		}
		
		private void createGeometry()
		{
			// allocate
			var vertCount = info.rectCountPerGeom * 4;
			// Four vertices per rect. Every vertex starts at the origin with transparent white, so
			// unclaimed rects show nothing.
			verts = new Vector3[vertCount];
			colors = new Color[vertCount];
			uvs = new Vector2[vertCount];
			
			// init
			for(int i=0; i<verts.Length; i++)
			{
				verts[i] = Vector3.zero;
				colors[i] = new Color(1,1,1,0);
				uvs[i] = Vector2.zero;
			}
			
			var filter = gameObject.GetComponent<MeshFilter>();
			// MeshFilter.mesh gives this object its own mesh instance, which is cleared before the
			// new arrays are assigned.
			mesh = filter.mesh;
			mesh.Clear();
			
			var j=0;
			// Two triangles per quad, (0,1,2) and (2,1,3); for rect 1 these are vertices 4,5,6 and
			// 6,5,7, matching the corner order of uvs and toConer.
			var triangles = new int[info.rectCountPerGeom * 6];
			for(int i=0; i<=verts.Length - 4; i+=4)
			{
				triangles[j++] = i+0;
				triangles[j++] = i+1;
				triangles[j++] = i+2;
				
				triangles[j++] = i+2;
				triangles[j++] = i+1;
				triangles[j++] = i+3;
			}
			
			mesh.vertices = verts;
			mesh.colors = colors;
			mesh.uv = uvs;
			mesh.triangles = triangles;
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
		}
	}
}
