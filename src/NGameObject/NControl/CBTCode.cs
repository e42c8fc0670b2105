namespace NGameObject.NControl {
	using global::ClientLogic.Table.NFlyweight.NLanguage;




	using UIBase;
	using UIBase.NComponent;

	using UnityEngine;


	/// <summary>
	/// Survey popup with three answer buttons and guide, survey and thanks panels. Back navigation
	/// is not set here.
	/// </summary>
	public class CBTCode : IControl
	{

		#region Field

		// 버튼 자원
		public CUIButton BtnAnswer1;
		public CUIButton BtnAnswer2;
		public CUIButton BtnAnswer3;

		// 버튼
		public CUIButton GuideConfirmButton;			//가이드 확인 버튼
		public CUIButton ThanksConfirmButton;			//감사합니다. 확인 버튼

		// 자원
		public GameObject GuidePopup;					//설문 가이드 팝업창
		public GameObject ResearchPopup;				//설문창
		public GameObject ThanksPopup;					//설문 감사 팝업 창

		#endregion


		#region Form

		/// <summary>
		/// Left empty, so nothing is pushed to the back-button stack for this popup.
		/// </summary>
		public override void SetBackButton()
		{

		}
		#endregion
	}
}
