/*
 * Holds a close button and a product list; SetBackButton pushes the close button onto
 * StackBackButton.
 */
using UnityEngine;

namespace NGameObject.NControl 
{
	public class NormalPackagePopup : IControl
	{
        public UIBase.NComponent.CUIButton CloseButton;
        public UIBase.NComponent.CUIList ProductList;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
	}
}
