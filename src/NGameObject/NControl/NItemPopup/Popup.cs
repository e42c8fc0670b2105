/*
 * Item popup root with three subsets. Initialize activates each subset, runs its Initialize, then
 * deactivates all three, so every reset runs on an active object and the popup ends hidden.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopup {		// Popup
	public class Popup : MonoBehaviour {
		#region 변수

		public NPopup.PopupSet PopupSet;
		public NPopup.ContentsSet ContentsSet;
		public NPopup.ButtonSet ButtonSet;

		#endregion



		#region 로직

		#region 초기화

		public void Initialize() {
			PopupSet.gameObject.SetActive( true );
			ContentsSet.gameObject.SetActive( true );
			ButtonSet.gameObject.SetActive( true );

			// 각 서브셋 초기화
			PopupSet.Initialize();
			ContentsSet.Initialize();
			ButtonSet.Initialize();

			PopupSet.gameObject.SetActive( false );
			ContentsSet.gameObject.SetActive( false );
			ButtonSet.gameObject.SetActive( false );
		}

		#endregion

		#endregion
	}
}
