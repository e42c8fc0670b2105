/*
 * Popup with a description and OK and cancel buttons. SetBackButton registers the cancel button,
 * so pressing back acts as cancel.
 */
using NBase.NProcess;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NControl.NUpgrade;
using UIBase;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class SystemTutorialSkipPopup : IControl
    {

        public CUIText Desc;
        public CUIButton OkButton;
        public CUIButton CancelButton;
        
        public SystemTutorialSkipPopup()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
