/*
 * Holds the setup window's close, coupon and online link buttons and its push tab, with
 * CloseButton as the back-button target.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class Setup : IControl
    {
		#region 멤버변수
        public CUIButton CloseButton;
		public CUIButton CouponButton;
		public CUIButton OnlineLinkButton;
		public CUITab PushTab;
		#endregion
		
		#region Method
		public override void SetBackButton() 
		{
			StackBackButton.Push(CloseButton);
		}
        #endregion
    }
}
