/*
 * Confirmation popup for a potential scroll, with a description label; SetBackButton pushes
 * Btn_Cancel onto StackBackButton.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using NGameProcess.NStatic.NFunction;

	public class PotentialScrollConfirmPopup  : IControl
	{
		public CUIText Desc;
		public CUIButton Btn_Confirm;
		public CUIButton Btn_Cancel;

		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Cancel);
		}
	}
}
