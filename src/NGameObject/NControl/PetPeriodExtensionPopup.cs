/*
 * Lists pets for period extension with a close button; SetBlankObject toggles BlankObject, and
 * SetBackButton pushes CloseButton onto StackBackButton.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class PetPeriodExtensionPopup : IControl
    {
        public CUIButton CloseButton;
        public CUIListNew PetPeriodExtensionList;
        public GameObject BlankObject;
        public GameObject BottomLine;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }

        public void SetBlankObject(bool on)
        {
            BlankObject.SetActive(on);
        }
    }
}
