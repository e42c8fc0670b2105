/*
 * Marks the title control's animation as finished by setting AnimationFinished, reached through
 * NObject.Static.Instance, whenever OnTitleAnimationEnd is called.
 */
namespace NGameObject.NControl.NTitle {
	using UnityEngine;




	using NGameObject;
	using NGameObject.NObject;


	using UIBase.NComponent;

	public class TitleAnimationEnd : MonoBehaviour {
		public TitleAnimationEnd() {}
		public void OnTitleAnimationEnd() {
			NGameObject.NControl.Title titleScene = NObject.Static.Instance.Title.TitleControl.Control;

			titleScene.AnimationFinished = true;
		}
	}
}
