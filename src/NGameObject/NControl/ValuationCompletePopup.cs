/*
 * Popup with a single confirm button, which SetBackButton registers so that pressing back acts as
 * confirm.
 */
using NBase.NProcess;
using NGameObject.NControl.NTransactionSet;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ValuationCompletePopup : IControl
    {
        public CUIButton Btn_Confirm;

        public ValuationCompletePopup()
            : base()
        { }
        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Confirm);
        }
    }
}
