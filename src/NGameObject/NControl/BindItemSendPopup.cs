using UnityEngine;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BindItemSendPopup</var> 
	/// </summary>
	public class BindItemSendPopup : IControl
	{
		public UIBase.NComponent.CUIButton Confirm;
		public UIBase.NComponent.CUIButton Cancel;
		public UIBase.NComponent.CUIText Desc1;
		public UIBase.NComponent.CUIText Desc2;
		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
			// Back is the same as pressing Cancel, so nothing is sent.
			StackBackButton.Push(Cancel);
		}
	}
}
