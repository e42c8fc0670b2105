/*
 * Shares procedural HUD instances between callers by reference count. Capture and Capture2 hash
 * their settings into a key. A matching entry has its count raised and is returned; otherwise a
 * new ProceduralHudEzui or ProceduralHudNgui is created carrying that key as its hash. Release
 * lowers the count and closes and drops the HUD at zero, while Close closes every pooled HUD and
 * destroys the root object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	public class Pool
	{
		/// <summary>
		/// Static, so it refers to the root made by the most recently constructed Pool.
		/// </summary>
		public static GameObject rootGo;
		
		private class Element
		{
			public IProceduralHud hud;
			public int refCount;
		}
		private Dictionary<int, Element> tree;
		
		public Pool ()
		{
			rootGo = new GameObject("ProceduralHudPool");
			tree = new Dictionary<int, Element>();
		}
		
		public IProceduralHud Capture(string prefabPath, bool isSeatedUser, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount)
		{
			// The hash codes are combined in order, so settings whose values only sum alike get
			// different keys. initialRectCount and maxRectCount are not part of the key.
			var hash = unchecked(((prefabPath.GetHashCode() * 16777619
				+ isSeatedUser.GetHashCode()) * 16777619
				+ unityLayer.GetHashCode()) * 16777619
				+ renderQueueOffset.GetHashCode());
			
			if(null != renderQueueObserverTarget)
			{
				// Adds the watched widget's hash, so the widget takes part in the key.
				hash += renderQueueObserverTarget.GetHashCode();
			}
			
			var elem = (Element)null;
			if(tree.TryGetValue(hash, out elem))
			{
				// Later captures get the first HUD as it was built; their own rect counts are not
				// applied.
				elem.refCount ++;
				return elem.hud;
			}
			
			var hud = new ProceduralHudEzui(prefabPath, isSeatedUser, unityLayer, renderQueueObserverTarget, renderQueueOffset, initialRectCount, maxRectCount, hash);
			
			elem = new Element();
			elem.hud = hud;
			elem.refCount = 1;
			tree.Add(hash, elem);
			
			return elem.hud;
		}
		
		public IProceduralHud Capture2 (string prefabPath, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount)
		{
			// Keyed as in Capture, without isSeatedUser.
			var hash = unchecked((prefabPath.GetHashCode() * 16777619
				+ unityLayer.GetHashCode()) * 16777619
				+ renderQueueOffset.GetHashCode());
			
			if(null != renderQueueObserverTarget)
			{
				hash += renderQueueObserverTarget.GetHashCode();
			}
			
			var elem = (Element)null;
			if(tree.TryGetValue(hash, out elem))
			{
				elem.refCount ++;
				return elem.hud;
			}
			
			var hud = new ProceduralHudNgui(prefabPath, unityLayer, renderQueueObserverTarget, renderQueueOffset, initialRectCount, maxRectCount, hash);
			
			elem = new Element();
			elem.hud = hud;
			elem.refCount = 1;
			tree.Add(hash, elem);
			
			return elem.hud;
		}
		
		public void Release (IProceduralHud proceduralHud)
		{
			if(null == proceduralHud) return;
			var elem = (Element)null;
			// A HUD whose key is not in the pool, including one already fully released, is
			// ignored.
			if(false == tree.TryGetValue(proceduralHud.hash, out elem))
				return;
			
			elem.refCount --;
			// Still referenced: for example, two captures need two releases before the HUD is
			// closed.
			if(0 < elem.refCount) return;
			
			proceduralHud.Close();
			tree.Remove(proceduralHud.hash);
		}
		
		public void Close ()
		{
			if(null != tree)
			{
				foreach(var pair in tree)
				{
					var elem = pair.Value;
					// Closes each HUD whatever its reference count.
					elem.hud.Close();
					elem.hud = null;
				}
				tree.Clear();
				tree = null;
			}
			
			if(null != rootGo)
				GameObject.Destroy(rootGo);
		}
	}
}
