namespace NGameObject.NControl
{
	using UnityEngine;
	
	using UIBase.NComponent;
	
	/// <summary>
	/// Control having Tap not LT, pre-control of SUIT-upgrade
	/// </summary>
	public class ForgePopup : IControl
	{
		/// <summary>
		/// Tab bar whose content windows are hosted under Contents.
		/// </summary>
		public CUITab Tab;
		/// <summary>
		/// 윈도우 컨트롤 호스트
		/// </summary>
		public GameObject Contents; // Control Host
		
		/// <summary>
		/// Left empty, so this control adds nothing to the back-button stack.
		/// </summary>
		public override void SetBackButton()
		{
		}
	}
}
