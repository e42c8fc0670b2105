using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NServerJoin2
{
	/// <summary>
	/// 서버(그룹, 채널) 접속 확인 팝업 컨트롤.
	/// </summary>
	public class JoinPopup : MonoBehaviour
	{
		#region 멤버 필드 - Cocos Object Model
		/// <summary>
		/// 서버 이름.
		/// </summary>
		public CUIText Name;
		#endregion
		
		#region 멤버 필드 - Unity Bind
		/// <summary>
		/// 닫기 버튼.
		/// </summary>
		public CUIButton CloseButton;
		
		/// <summary>
		/// 접속 버튼.
		/// </summary>
		public CUIButton JoinButton;
		#endregion
	}
}
