/*
 * Builds a tree of empty GameEntity objects: one under the root MonoBehaviour for game content,
 * and a "DummyUIObject" under UIMain with "Static" and "Dynamic" children. UI prefabs are
 * instantiated from Resources into the UI root. OnRelease destroys the UI children before their
 * parent, then the game root.
 */
namespace NBase.NObject
{
	using System;
	using UnityEngine;
	using UIBase;

	public class Form
	{
		private GameEntity gameEntity;
		public GameEntity GameEntity
		{
			get
			{
				return gameEntity;
			}
		}
		private GameEntity uiEntity;
		public GameEntity UIEntity
		{
			get
			{
				return uiEntity;
			}
		}
		private GameEntity uiStaticEntity;
		public GameEntity UIStaticEntity
		{
			get
			{
				return uiStaticEntity;
			}
		}

		private GameEntity uiDynamicEntity;
		public GameEntity UIDynamicEntity
		{
			get
			{
				return uiDynamicEntity;
			}
		}

		public Form()
		{
			gameEntity = new GameEntity(NBase.Static.Instance.RootMonoBehaviour.transform);
			
			uiEntity = new GameEntity(UIBase.UIMain.Instance.transform);
			uiEntity.GameObject.name = "DummyUIObject";
			uiEntity.GameObject.transform.localScale = Vector3.one;

			uiStaticEntity = new GameEntity(uiEntity.GameObject.transform);
			uiStaticEntity.GameObject.name = "Static";
			uiStaticEntity.GameObject.transform.localScale = Vector3.one;

			uiDynamicEntity = new GameEntity(uiEntity.GameObject.transform);
			uiDynamicEntity.GameObject.name = "Dynamic";
			uiDynamicEntity.GameObject.transform.localScale = Vector3.one;
		}

		public T LoadUI<T>() where T : UnityEngine.MonoBehaviour
		{
			Type type = typeof(T);
			// The prefab path is OBJECT_PATH followed by the short type name, so a component type
			// Foo in any namespace loads the prefab named Foo.
			var prefab = Resources.Load(ReferenceCollection.Path.OBJECT_PATH + type.Name);

			GameObject gameObject = (GameObject)GameObject.Instantiate(prefab);

			gameObject.transform.parent = uiEntity.GameObject.transform;
			gameObject.transform.localScale = Vector3.one;

			T ui = gameObject.GetComponent<T>();
			// A prefab without component T stays instantiated under the UI root; only an error
			// with the full type name is logged.
			if (null == ui)
			{
				UIDebuger.LogError(ReferenceCollection.Debug.NULL_OBJECT + type.FullName);
				if (false == UIMain.Instance.IsDebugBreak)
				{
					return null;
				}
			}

			return ui;
		}

		public T LoadUI<T>(string path) where T : UnityEngine.MonoBehaviour
		{
			// Takes a full Resources path and does no check: it returns whatever GetComponent
			// finds, null included.
			var prefab = Resources.Load(path);

			GameObject gameObject = (GameObject)GameObject.Instantiate(prefab);
			gameObject.transform.parent = uiEntity.GameObject.transform;
			gameObject.transform.localScale = Vector3.one;

			return gameObject.GetComponent<T>();
		}

		public void OnRelease()
		{
			// Children go before uiEntity, their parent; destroying the parent first would leave
			// the child entities pointing at destroyed objects.
			this.uiStaticEntity.DestroyImmediate();
			this.uiDynamicEntity.DestroyImmediate();
			this.uiEntity.DestroyImmediate();
			this.gameEntity.DestroyImmediate();
		}
	}
}
