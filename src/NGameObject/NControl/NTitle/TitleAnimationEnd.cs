namespace NGameObject.NControl.NTitle {
	using UnityEngine;

	using NUnit;

	using NContent;
	using NScene;
	using NPacket;

	using NUnit.NFramework;
	using NUnit.NGameLogin;
	using NUnit.NSnsAuth;

	using NGameObject;
	using NGameObject.NObject;

	using NJson;

	using UIBase.NComponent;
	using UIBase.NScene;

	/// <summary>
	/// Receives the animation event at the end of the title animation and marks it finished on the
	/// title scene.
	/// </summary>
	public class TitleAnimationEnd : MonoBehaviour {
		public TitleAnimationEnd() {}
		public void OnTitleAnimationEnd() {
			Title titleScene = NObject.Static.Instance.Title.TitleControl.Control;

			titleScene.AnimationFinished = true;
		}
	}
}
