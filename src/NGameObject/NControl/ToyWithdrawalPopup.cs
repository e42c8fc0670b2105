/*
 * Confirm and cancel popup whose cancel button is the back-button target. When the object is
 * destroyed it clears the static ToyWithdrawalPopup reference, so that reference does not keep
 * pointing at a destroyed popup.
 */
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NBase.NProcess;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ToyWithdrawalPopup : IControl
    {
        #region UI Interface

        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        
        #endregion UI Interface

        public ToyWithdrawalPopup()
            : base()
        { }

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
       
        private void OnDestroy()
        {
            // The field ends up null either way; the check only skips a needless assignment.
            if (null != NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup)
            {
                NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup = null;
            }
        }
    }
}
