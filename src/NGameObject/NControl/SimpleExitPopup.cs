/*
 * Holds OK and cancel buttons, with CancelButton as the back-button target.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class SimpleExitPopup : IControl
    {
        public CUIButton OkButton = null;
        public CUIButton CancelButton = null;

        public override void SetBackButton() 
		{
			StackBackButton.Push(CancelButton);
		}
    }
}
