/*
 * Singleton root that builds the UI managers in Awake. After reading the layer XML, it
 * instantiates one prefab per EManager name from Resources and parents it here. It sets the
 * prefab's camera depth from the layer table and registers its IManager component under the enum's
 * integer value. The accessors fetch that component by this key and cast it.
 */
using System;

using System.Collections.Generic;

using ClientLogic.NXml;
using UnityEngine;

namespace UIBase
{
	public class UIMain : MonoBehaviour
	{
		private static UIMain instance;
		private Dictionary<Int32, IManager> managerTree;

		public bool IsDebug;
		public bool IsDebugBreak;

		public static UIMain Instance
		{
			get
			{
				return instance;
			}
		}		
		
		public CameraManager CameraManager
		{
			get
			{
				return managerTree[(Int32)EManager.UICameraManager] as CameraManager;
			}
		}

		public DepthManager DepthManager
		{
			get
			{
				return managerTree[(Int32)EManager.UIDepthManager] as DepthManager;
			}
		}

		void Awake()
		{
			instance = this;
			instance.managerTree = new Dictionary<int, IManager>();

			// Must run before loading, since camera depths are looked up in Layer.DicLayer.
			Layer.ReadXml();
			foreach(var e in Enum.GetNames(typeof (EManager)))
			{
				if(!Enum.IsDefined(typeof(EManager), e)) continue;
				var n = (EManager)(Int32)Enum.Parse(typeof (EManager), e);
				instance.Load(n);
			}
		}

		void Load(EManager name)
		{
			// Skips values already loaded, such as a second enum name sharing one value.
			if (instance.managerTree.ContainsKey((Int32)name)) return;

			var go = (GameObject)Instantiate(Resources.Load(ReferenceCollection.Path.MANAGER_PATH + name));
			
			go.transform.parent = instance.transform;
			go.transform.localScale = Vector3.one;
			
			var camera = go.GetComponentInChildren<UnityEngine.Camera>();

		 	if (null != camera)
			{
				if (Layer.DicLayer.ContainsKey(camera.name))
				{
					camera.depth = Layer.DicLayer[camera.name];
				}
				else
				{
					camera.depth = 0f;
				}
			}

            IManager manager = go.GetComponent<IManager>();
			instance.managerTree.Add((Int32)name, manager);
		}
	}
}
