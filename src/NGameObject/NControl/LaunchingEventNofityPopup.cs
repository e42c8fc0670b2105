/*
 * Control for a launching-event notice popup whose only wired part is a close button, which it
 * registers as its back button.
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
	public class LaunchingEventNofityPopup : IControl
	{
        public CUIButton ButtonClose;

		public override void SetBackButton()
		{		
			StackBackButton.Push(this.ButtonClose);
        }

        public override void SetTutorial()
        {
        }
    }
}
