/*
 * Two-button popup whose SetBackButton pushes Btn_Cancel, not Btn_Confirm, onto StackBackButton.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	
	public class PotentialRevaluationNotChoosePopup : IControl
	{
		public CUIButton Btn_Confirm;
		public CUIButton Btn_Cancel;
		
		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Cancel);
		}
	}
}
