/*
 * Control for a linked-duty popup with close, association and question buttons, whose close button
 * is registered as its back button.
 */
using NGameProcess.NField.NFunction;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using NLogic = Logic.Static;
using NBase.NObject.NFlyweight;

using NBase.NObject;

namespace NGameObject.NControl
{
	public class LinkedDuty : IControl
	{
        public CUIButton CloseButton;
        public CUIButton AssociationButton;
        public CUIButton QuestionButton;
		
		public override void SetBackButton()
		{		
			StackBackButton.Push(this.CloseButton);
		}
	}
}
