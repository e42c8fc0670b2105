/*
 * Holds the slot-count, cost and description texts, the icon, and the confirm and cancel buttons
 * of a bag expansion popup.
 */
using UnityEngine;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BagExpandPopup</var> 
	/// </summary>
	public class BagExpandPopup : IControl
	{
		public UIBase.NComponent.CUIText MaxSlotDescription;

		public UIBase.NComponent.CUIText PrevSlotCount;
	
		public UIBase.NComponent.CUIText NextSlotCount;

		public UIBase.NComponent.CUIText Cost;
		
		public UIBase.NComponent.CUIButton ConfirmButton;
	
		public UIBase.NComponent.CUIButton CancelButton;
		
		public UIBase.NComponent.CUIText Description;
		
		public UIBase.NComponent.CUISprite Icon;

		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
			// Pushing CancelButton rather than ConfirmButton makes cancel the back-button target.
			StackBackButton.Push(CancelButton);
		}
	}
}
