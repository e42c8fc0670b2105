/*
 * Wraps a UnityEngine GameObject and an optional parent GameEntity, and recreates or destroys that
 * object on request. The Transform constructor creates a "GameEntity" object at once with no
 * entity parent; the GameEntity constructor creates nothing until Instantiate is called.
 */
namespace NBase.NObject
{
	using System;
	using UnityEngine;
	using UIBase;

	public class GameEntity
	{
		private GameObject gameObject;
		public GameObject _GameObject
		{
			set
			{
				gameObject = value;
			}
		}

		private GameEntity parent;
		public GameEntity Parent
		{
			get
			{
				return parent;
			}
		}

		public GameObject GameObject
		{
			get
			{
				return gameObject;
			}
		}

		public GameEntity(GameEntity parent)
		{
			this.parent = parent;
		}

		public GameEntity(Transform parent)
		{
			this.parent = null;
			this.gameObject = new GameObject("GameEntity");
			this.gameObject.transform.parent = parent;
		}

		public void Instantiate()
		{
			if (null != this.gameObject)
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}
			this.gameObject = new GameObject();
			// Needs a parent entity with a live object; with parent null this line throws
			// NullReferenceException.
			this.gameObject.transform.parent = parent.gameObject.transform;
		}

		public void Instantiate(string path)
		{
			GameObject gameObject = null;
			if (null != this.gameObject)
			{
				// The old object's transform parent is kept before destruction so the new prefab
				// instance can go in the same place when no entity parent is set.
				gameObject = null != this.gameObject.transform.parent ? this.gameObject.transform.parent.gameObject : null;
				UnityEngine.Object.Destroy(this.gameObject);
			}
			
			this.gameObject = GameObject.Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
			
			if (null == parent)
			{
				this.gameObject.transform.parent = null != gameObject ? gameObject.transform : null;
			}
			else
			{
				this.gameObject.transform.parent = parent.gameObject.transform;
			}
		}

		public void DestroyImmediate()
		{
			// Removes the object immediately rather than at the end of the frame, as Destroy in
			// Instantiate does.
			GameObject.DestroyImmediate(this.gameObject);
			this.gameObject = null;
		}
	}
}
