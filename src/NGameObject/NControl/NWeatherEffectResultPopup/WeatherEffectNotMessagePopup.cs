using UnityEngine;

namespace NGameObject.NControl.NWeatherEffectResultPopup 
{
	/// <summary>
	/// 날씨 효과 변경 불가능 지역 팝업
	/// </summary>	
	public class WeatherEffectNotMessagePopup : MonoBehaviour 
	{
		/// <summary>
		/// 확인 버튼
		/// </summary>
		public UIBase.NComponent.CUIButton SubmitButton;
	}
}
