/*
 * Holds the revaluation popup's description label and its confirm and cancel buttons;
 * SetBackButton pushes Btn_Cancel onto StackBackButton.
 */
namespace NGameObject.NControl
{
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;


    public class PotentialRevaluationPopup : IControl
    {
        public CUIText Desc;

        public CUIButton Btn_Confirm;
        public CUIButton Btn_Cancel;

        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Cancel);
        }
    }
}
