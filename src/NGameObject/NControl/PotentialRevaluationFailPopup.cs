/*
 * Holds references for the revaluation failure popup: a message label and a confirm button, which
 * SetBackButton pushes onto StackBackButton.
 */
namespace NGameObject.NControl
{
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;

    public class PotentialRevaluationFailPopup : IControl
    {
        public CUIText Message;
        public CUIButton Btn_Confirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Confirm);
        }
    }
}
