/*
 * Confirmation popup for a potential stamp, holding a description label and two buttons; back is
 * wired to Btn_Cancel through StackBackButton.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase;
	using UIBase.NComponent;
	using ClientLogic.Table.NFlyweight.NItem;
	using Logic.NFeature;
	using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
	using NGameProcess.NStatic.NFunction;

	public class PotentialStampConfirmPopup : IControl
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
