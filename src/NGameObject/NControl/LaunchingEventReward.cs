/*
 * Control for a launching-event reward popup: a reward list, several buttons, an ID text and an
 * info URL, with CloseButton registered as its back button.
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
	public class LaunchingEventReward : IControl
	{
        public CUIListNew RewardList;
        public CUIButton CloseButton;
        public CUIButton ButtonAssociation;
        public CUIButton ButtonShowID;
        public CUIButton ButtonInfo;
        public CUIText ForeinID;
        public string InfoURL;
		public override void SetBackButton()
		{		
			StackBackButton.Push(this.CloseButton);
		}

        public void Update()
        {
            // Fully qualified because inside this class the bare name LaunchingEventReward would
            // resolve to the control itself.
            NGameProcess.NField.NFunction.LaunchingEventReward.UpdateExpire();
        }
    }
}
