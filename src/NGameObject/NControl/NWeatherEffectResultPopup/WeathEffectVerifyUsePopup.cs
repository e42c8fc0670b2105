using UnityEngine;

namespace NGameObject.NControl.NWeatherEffectResultPopup 
{
	/// <summary>
	/// 날씨 효과 사용 확인 팝업
	/// </summary>	
	public class WeathEffectVerifyUsePopup : MonoBehaviour 
	{
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton SubmitButton;

		/// <summary>
		/// 취소 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton CancelButton;
	}
}
