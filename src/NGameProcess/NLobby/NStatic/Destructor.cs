/*
 * Tears down the lobby scene and then releases unused assets in the background. Destroy closes the
 * keyboard, releases the Lobby and clears its slot. It then attaches a ResourceReleaser to the
 * root object. That coroutine waits for the resource loader to unlock, unloads unused assets,
 * waits for the unload to finish and removes itself.
 */
using System.Collections;
using UnityEngine;

namespace NGameProcess.NLobby.NStatic
{
	#region Destructor

	/// <summary>
	/// Lobby scene destructor
	/// </summary>
	static class Destructor
	{
		#region Static method

		/// <summary>
		/// 로비 씬을 파괴
		/// </summary>
		public static void Destroy()
		{
			try
			{
				Debug.Log("Lobby Destroying.");
				Crittercism.LeaveBreadcrumb("Lobby Destroying");
			}
			catch
			{
			}
			NGameProcess.NStatic.Keyboard.Close();

			NGameObject.NObject.Static.Instance.Lobby.OnRelease();
			// Clearing the slot lets the next Constructor.Create pass its assertion.
			NGameObject.NObject.Static.Instance.Lobby = null;

			ResourceReleaser resourceReleaser = NBase.Static.Instance.RootMonoBehaviour.gameObject.AddComponent<ResourceReleaser>() as ResourceReleaser;
			resourceReleaser.Excute();

			try
			{
				Debug.Log("Lobby Destroyed.");
				Crittercism.LeaveBreadcrumb("Lobby Destroyed");
			}
			catch
			{
			}
		}

		public class ResourceReleaser : MonoBehaviour
		{
			/// <summary>
			/// Set false in Awake and true in OnDestroy, so it reads false while a releaser is
			/// working. The field is static and shared by every instance.
			/// </summary>
			public static bool IsIdle = true;

			public void Awake()
			{
				IsIdle = false;
			}

			public void OnDestroy()
			{
				IsIdle = true;
			}

			public void Excute() {

				StartCoroutine( Excute_co());

			}
			public IEnumerator Excute_co()
			{

				// Polls once per frame until the loader releases its lock, before asking for the
				// unload.
				while (NBase.NObject.Static.Instance.ResourceLoader.Lock)
				{
					yield return null;
				}

				NBase.NObject.Static.Instance.ResourceLoader.UnloadUnusedAssets();

				while (NBase.NObject.Static.Instance.ResourceLoader.PendingUnloadUnusedAssets)
				{
					yield return null;
				}

				// This removes only the component, not the root game object, and it triggers
				// OnDestroy, which sets IsIdle back to true.
				Destroy(this);
			}
		}
		#endregion
	}
	#endregion
}
