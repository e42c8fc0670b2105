/*
 * Holds a not-enough-currency popup with a dark background and cancel and confirm buttons. Cancel
 * is registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class CristalNotEnoughPopup : IControl
    {
        public GameObject DarkBackGround;

        public CUIButton BtnCancel;

        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnCancel);
        }
    }
}
