/*
 * Popup with confirm and cancel buttons and a description. The cancel button is the back-button
 * target, and the tutorial hook is overridden to do nothing.
 */
using NBase.NProcess;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NControl.NUpgrade;
using UIBase;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class SystemTutorialEntryPopup : IControl
    {

        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIText DescText;

        public SystemTutorialEntryPopup()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
        public override void SetTutorial()
        {
        }
    }
}
