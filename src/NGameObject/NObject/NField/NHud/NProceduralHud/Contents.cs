using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	/// <summary>
	/// The rects of one procedural HUD, spread over geometries of rectCountPerGeom quads each. A
	/// rect index is the geometry's slot times rectCountPerGeom plus the quad's index in it. A
	/// geometry is added when all are full (up to maxRectCount rects, 0 for no limit) and one that
	/// stays empty is dropped again, except the first.
	/// </summary>
	public class Contents
	{
		/// <summary>
		/// What every geometry of one HUD shares: the atlas prefab, its sprite cache once loaded,
		/// the quads per geometry and the owner that is told when a geometry runs empty.
		/// </summary>
		public class CommonInfo
		{
			public string prefabPath;
			public NBase.NObject.Resource.GameObject resource;
			public ISpriteCache spriteCache;
			public int rectCountPerGeom;
			public Contents manager;
		}

		private CommonInfo info;
		private GameObject root;
		private List<Geometry> geometries;
		private int unityLayer;
		private UIWidget renderQueueObserverTarget;
		private int renderQueueOffset;
		private int maxRectCount;

		public int Count { get; private set; }

		public void Open(string prefabPath, bool isSeatedUser, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount)
		{
			info = new CommonInfo();
			info.prefabPath = prefabPath;
			info.rectCountPerGeom = initialRectCount;
			info.manager = this;

			this.unityLayer = unityLayer;
			this.renderQueueObserverTarget = renderQueueObserverTarget;
			this.renderQueueOffset = renderQueueOffset;
			this.maxRectCount = maxRectCount;

			root = new GameObject(prefabPath);
			root.transform.parent = Pool.rootGo.transform;
			root.layer = unityLayer;

			geometries = new List<Geometry>();
			Count = 0;
			AddGeometry(0);
		}

		public void Close()
		{
			if(null != geometries)
			{
				foreach(var geometry in geometries)
				{
					if(null != geometry)
					{
						// Closed from another object's update, it draws no more this frame.
						geometry.enabled = false;
						geometry.Close();
					}
				}
				geometries = null;
			}
			if(null != info)
			{
				if(null != info.spriteCache)
					info.spriteCache.Clear();
				if(null != info.resource)
					NBase.NProcess.NPerform.Resource.Unload(info.resource);
				info = null;
			}
			if(null != root)
			{
				GameObject.Destroy(root);
				root = null;
			}
		}

		/// <summary>
		/// Ready once the atlas has loaded and the sprite cache is built.
		/// </summary>
		public bool IsReady()
		{
			return null != info && null != info.spriteCache;
		}

		/// <summary>
		/// -1 when every geometry is full and no other may be added.
		/// </summary>
		public int AddRect()
		{
			for(int slot = 0; slot < geometries.Count; slot++)
			{
				if(null == geometries[slot])
					continue;
				int local = geometries[slot].AddRect();
				if(0 <= local)
					return Added(slot, local);
			}

			int capacity = 0;
			foreach(var geometry in geometries)
			{
				if(null != geometry)
					capacity += info.rectCountPerGeom;
			}
			if(0 < maxRectCount && maxRectCount <= capacity)
				return -1;

			int free = geometries.IndexOf(null);
			int newSlot = (0 <= free) ? free : geometries.Count;
			return Added(newSlot, AddGeometry(newSlot).AddRect());
		}

		public void RemoveRect(int rectIndex)
		{
			Geometry geometry = GetGeometry(rectIndex);
			if(null == geometry)
				return;
			geometry.RemoveRect(rectIndex % info.rectCountPerGeom);
			Count--;
		}

		public void ReleaseRects()
		{
			foreach(var geometry in geometries)
			{
				if(null != geometry)
					geometry.ReleaseRects();
			}
			Count = 0;
		}

		public void ChangeRect(int rectIndex, int frameIndex, string animName, Vector3 worldPosition, float scale, Color color)
		{
			Geometry geometry = GetGeometry(rectIndex);
			if(null != geometry)
				geometry.ChangeRect(rectIndex % info.rectCountPerGeom, frameIndex, animName, worldPosition, scale, color);
		}

		public void ChangeRect(int rectIndex, string spriteName, Vector3 worldPosition, float scale, Color color)
		{
			Geometry geometry = GetGeometry(rectIndex);
			if(null != geometry)
				geometry.ChangeRect(rectIndex % info.rectCountPerGeom, spriteName, worldPosition, scale, color);
		}

		public void Test_ClearEmptyRects()
		{
			foreach(var geometry in geometries)
			{
				if(null != geometry)
					geometry.Test_ClearEmptyRects();
			}
		}

		public Sprite GetSprite(int frameIndex, string animName)
		{
			return IsReady() ? info.spriteCache.Get(frameIndex, animName) : null;
		}

		public Sprite GetSprite(string spriteName)
		{
			return IsReady() ? info.spriteCache.Get(spriteName) : null;
		}

		public GameObject GetRawPrefab()
		{
			if(null == info || null == info.resource)
				return null;
			return info.resource.UnityObject as GameObject;
		}

		/// <summary>
		/// Called by a geometry that has stayed empty; the first geometry is kept.
		/// </summary>
		public void OnEmptyGeometry(Geometry geometry)
		{
			int slot = geometries.IndexOf(geometry);
			if(slot <= 0)
				return;
			geometries[slot] = null;
			geometry.Close();
		}

		private int Added(int slot, int local)
		{
			Count++;
			return slot * info.rectCountPerGeom + local;
		}

		private Geometry GetGeometry(int rectIndex)
		{
			int slot = rectIndex / info.rectCountPerGeom;
			if(rectIndex < 0 || geometries.Count <= slot)
				return null;
			return geometries[slot];
		}

		/// <summary>
		/// Geometries follow the target widget's render queue when one is given; otherwise they
		/// sit the offset above the transparent queue.
		/// </summary>
		private Geometry AddGeometry(int slot)
		{
			var go = new GameObject("Geometry");
			go.transform.parent = root.transform;
			go.layer = unityLayer;
			var geometry = go.AddComponent<Geometry>();
			geometry.Open(info, 3000 + renderQueueOffset);
			if(null != renderQueueObserverTarget)
				go.AddComponent<UIBase.NUtility.RenderQueueObserver>().Observe(renderQueueObserverTarget, renderQueueOffset);

			if(slot < geometries.Count)
				geometries[slot] = geometry;
			else
				geometries.Add(geometry);
			return geometry;
		}
	}
}
