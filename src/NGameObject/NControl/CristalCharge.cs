/*
 * Holds a currency charge screen's cash text, product list and close button; the close button is
 * registered for back navigation.
 */
using Logic;
using Logic.NProtocol;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class CristalCharge : IControl
    {

        public CUIText CashText;

        public CUIButton CloseButton;

        public CUIList ProductList;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
