using UnityEngine;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BagMethoPopup</var> 
	/// </summary>
	public class BagMethoPopup : IControl
	{
		public UIBase.NComponent.CUIText Metho;

		public UIBase.NComponent.CUIText MaxMetho;

		public UIBase.NComponent.CUIButton ConfirmButton;
		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
			// This popup has only a confirm button, so back is mapped to it and going back just
			// closes the popup.
			StackBackButton.Push(ConfirmButton);
		}
	}
}
