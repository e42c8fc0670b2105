/*
 * Holds an exit button, a settings button and a description text, with the exit button as the
 * back-button target.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class RuntimePermissionPopup : IControl
    {
        public CUIButton ExitButton;
        public CUIButton SettingButton;
        public CUIText Desc;

        public override void SetBackButton() 
		{
			StackBackButton.Push(ExitButton);
		}
    }
}
