namespace NGameProcess.NTitle.NStatic
{
	using UnityEngine;

	/// <summary>
	/// Title scene destructor.
	/// </summary>
	internal static class Destructor
	{
		/// <summary>
		/// Releases the title scene and its states; the next title starts from new ones.
		/// </summary>
		public static void Destroy()
		{
			Debug.Log("Title Destroying.");

			// The keyboard opened by the login dialog must not call back into a released title.
			NGameProcess.NStatic.Keyboard.Close();

			NGameObject.NObject.Static.Instance.Title.OnRelease();
			NGameObject.NObject.Static.Instance.Title = null;
			NState.Static.ReleaseInstance();

			Debug.Log("Title Destroyed.");
		}
	}
}
