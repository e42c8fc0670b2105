/*
 * Result popup with a result label and a confirm button. SetBackButton pushes the confirm button,
 * so pressing back acts as confirm.
 */
using NBase.NProcess;
using NGameObject.NObject;
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NUpgrade;

namespace NGameObject.NControl
{
    public class UpgradeResultPopup : IControl
    {
        public UILabel lbResult;
        public CUIButton ConfirmButton;

        public UpgradeResultPopup()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
