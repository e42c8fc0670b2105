/*
 * Tears down the field by releasing and clearing the shared Field, blocking reconnection and
 * unlocking the keyboard. It then adds a ResourceReleaser component that unloads unused assets
 * over later frames. ResourceReleaser.IsIdle turns true again only when that unloading has
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NStatic
{
	internal static class Destructor
	{
	// Method.
		public static void Destroy()
		{
			// Logging is wrapped so that a missing user, position or world, or a breadcrumb
			// failure, cannot stop the teardown.
			try{
				// Header.
				Debug.Log("Field Destroying :" + Logic.Static.Entity.User.Property.Player.LastPosition.WorldFlyweight.Code);
				Crittercism.LeaveBreadcrumb("Field Destroying :" + Logic.Static.Entity.User.Property.Player.LastPosition.WorldFlyweight.Code);
			}catch{}

			// parameter
			NGameObject.NObject.Static.Instance.Field.OnRelease();
			NGameObject.NObject.Static.Instance.Field = null;

			// 재접속 금지.
			Logic.Static.Entity.Session.Reconnectable = false;

			// 키 패드 해제.
			NBase.NProcess.NUpdater.Keyboard.Unlock();

			// 리소스 해제.
			ResourceReleaser resourceReleaser = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<ResourceReleaser>();
			// This returns at once, and the unloading runs as a coroutine on the root object.
			resourceReleaser.Excute();

			try{
				Debug.Log("Field Destroyed");
				Crittercism.LeaveBreadcrumb("Field Destroyed");
			}catch{}
		}
	// Class.
		public class ResourceReleaser : MonoBehaviour
		{
			public static bool IsIdle = true;

			public void Awake(){ IsIdle = false; }
			public void OnDestroy(){ IsIdle = true; }

			public void Excute(){ StartCoroutine(Excute_co()); }
			public IEnumerator Excute_co()
			{
				// 로더가 잠겨있으면 잠길 때 까지 대기.
				while(NBase.NObject.Static.Instance.ResourceLoader.Lock)
				{
					yield return null;
				}
				// 사용하지 않는 리소스 해제.
				NBase.NObject.Static.Instance.ResourceLoader.UnloadUnusedAssets();
				// 해제되기 전까지 대기.
				while(NBase.NObject.Static.Instance.ResourceLoader.PendingUnloadUnusedAssets)
				{
					yield return null;
				}

				// This resolves to the inherited UnityEngine Object.Destroy. It removes only this
				// component, and its OnDestroy sets IsIdle back to true.
				Destroy(this);
			}
		}
	};
}
