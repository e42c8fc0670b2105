/*
 * Frame sprite reference with four layout presets. Each preset says whether the frame is enabled
 * and gives its integer position and size.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NFrame {		// FrameRef
	public class FrameRef : MonoBehaviour {
		#region 변수

		public UISprite Sprite;

		public Setting Setting_Default_Type;
		public Setting Setting_A_Type;
		public Setting Setting_B_Type;
		public Setting Setting_C_Type;

		#endregion



		[System.Serializable]
		public struct Setting {
			#region 변수

			// 활성 여부
			public bool Enable;

			// 프레임 위치 지정
			public int PosX;

			public int PosY;

			// 프레임 크기 지정
			public int Width;

			public int Height;

			#endregion
		}
	}
}
