/*
 * Skip-confirmation popup with OK and cancel buttons. SetBackButton registers the cancel button,
 * so pressing back acts as cancel.
 */
using NBase.NProcess;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NControl.NUpgrade;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class TutorialSkipPopup : IControl
    {

        public CUIButton OkButton;
        public CUIButton CancelButton;

        public TutorialSkipPopup()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
