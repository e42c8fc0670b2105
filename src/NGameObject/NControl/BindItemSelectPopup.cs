using UnityEngine;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BindItemSelectPopup</var> 
	/// </summary>
	public class BindItemSelectPopup : IControl
	{
        public UIBase.NComponent.CUIButton Close;
		public UIBase.NComponent.CUIListNew SelectItemList;
		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
			// Back closes the selection list through the Close button.
			StackBackButton.Push(Close);
		}
	}
}
