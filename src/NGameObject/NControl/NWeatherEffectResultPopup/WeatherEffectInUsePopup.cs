using UnityEngine;

namespace NGameObject.NControl.NWeatherEffectResultPopup 
{
	/// <summary>
	/// 날씨 효과 사용 중인 상태 팝업
	/// </summary>	
	public class WeatherEffectInUsePopup : MonoBehaviour 
	{
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton SubmitButton;
	}
}
