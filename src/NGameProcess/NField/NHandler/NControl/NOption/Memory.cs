/*
 * Toggles the memory monitor. When MemMonitor.Inst is null, its prefab is loaded from Resources
 * and instantiated under the main UI at unit scale; otherwise the existing instance's game object
 * is destroyed.
 */
using System;
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

using ClientLogic.NDebug.NMemMonitor;
using UIBase;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Memory : NBase.NObject.IHandler
	{
		#region IHandler implements
		
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			if (null == MemMonitor.Inst)
			{
				//씬 게임오브젝트 Find안할려구 일단 로딩해서
				GameObject memMonitor = Resources.Load<GameObject>("UI/NObject/NMemMonitor/MemMoniter");
				memMonitor = MonoBehaviour.Instantiate(memMonitor);
				memMonitor.transform.parent = UIMain.Instance.transform;
				memMonitor.transform.localScale = Vector3.one;
			}
			else
			{
				GameObject.Destroy(MemMonitor.Inst.gameObject);
			}

		}
		#endregion

	}
}
