/*
 * Completion popup with a title, a description and a confirm button. The confirm button is pushed
 * as the back-button target, so pressing back acts as confirm.
 */
using NBase.NProcess;
using UIBase.NComponent;
using NGameObject.NObject;
using UnityEngine;

namespace NGameObject.NControl
{
    public class TransferMoveCompletePopup : IControl
    {
        #region UI Interface
        
        public CUIText Title;
        public CUIText Desc;
        public CUIButton ConfirmButton;

        #endregion UI Interface
        
        public TransferMoveCompletePopup()
            : base()
        { }

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
