/*
 * Holds the confirm and cancel buttons and the two revive description texts of a revive notice,
 * with Cancel as the back-button target.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ReviveNotifyPopup : IControl
    {
        #region Member/Nested
        public CUIButton Confirm = null;
		public CUIButton Cancel = null;
        public CUIText Desc_Revive = null;
        public CUIText Desc_ReviveHyper = null;

        #endregion

        #region Unit Life Cycle
        #endregion

        #region Method
        public override void SetBackButton() 
		{
			StackBackButton.Push(Cancel);
		}
        #endregion
    }
}
