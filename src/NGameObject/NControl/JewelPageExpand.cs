/*
 * Holds the labels and buttons of a jewel page expansion prompt; Btn_Cancel is pushed as the back
 * button.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
	public class JewelPageExpand : IControl
	{
		public UILabel PageDesc;
		public UILabel Count;
		public CUIButton Btn_Confirm;
		public CUIButton Btn_Cancel;
		public CUIButton Btn_Close;

		public override void SetTutorial()
		{
			
		}

		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Cancel);
		}
	}
}
