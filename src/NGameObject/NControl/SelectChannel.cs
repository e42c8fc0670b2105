/*
 * Holds the channel selection window's connected-channel text, close and move buttons and channel
 * list, with CloseButton as the back-button target.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class SelectChannel : IControl
    {
        #region 상수
		public const int VISIBLE_SLOT_COUNT = 20;
        #endregion
		
		#region Member/Nested
		public CUIText ConnectedChannel;
        public CUIButton CloseButton;
        public CUIButton MoveButton;
        public CUIList ChannelList;
        #endregion

        #region Method

        public override void SetBackButton() 
		{
			StackBackButton.Push(CloseButton);
		}

        #endregion
    }
}
