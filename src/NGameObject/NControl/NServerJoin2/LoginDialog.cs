using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NServerJoin2
{
	/// <summary>
	/// 로그인 다이어그 컨트롤러.
	/// </summary>
	public class LoginDialog : MonoBehaviour
	{
		#region 멤버 필드 - Unity Bind
		/// <summary>
		/// 아이디 입력 버튼.
		/// </summary>
		public CUIButton IDInputButton;

		/// <summary>
		/// 아이디 입력 텍스트.
		/// </summary>
		public CUIText IDInputText;
		#endregion
	}
}
