/*
 * Holds a navigation popup's confirm and cancel buttons and its destination, title and description
 * texts; SetBackButton pushes the cancel button onto StackBackButton.
 */
using UnityEngine;

namespace NGameObject.NControl
{
	public class NavigationPopup : IControl
	{
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;

		public UIBase.NComponent.CUIText DestText;
		public UIBase.NComponent.CUITextDouble TitleText;
        public UIBase.NComponent.CUIText DescriptionText;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
