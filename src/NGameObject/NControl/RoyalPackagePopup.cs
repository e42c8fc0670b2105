/*
 * Holds the royal package popup's array of layouts, its background texture and its close button,
 * and registers the close button as the back-button target.
 */
using NGameObject.NObject.NField.NControl;
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl;

namespace NGameObject.NControl
{
    public class RoyalPackagePopup : IControl
    {
        #region Member/Nested
        public NRoyalPackagePopup.RoyalPackagePopupLayout[] LayoutArray;
        public CUITexture Background;
        public CUIButton CloseButton;
        #endregion

        #region Method
        public override void SetBackButton() 
		{
			StackBackButton.Push(CloseButton);
		}
        #endregion

        #region Unit Life Cycle
        #endregion
    }
}
