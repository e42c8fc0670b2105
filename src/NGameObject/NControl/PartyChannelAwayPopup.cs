/*
 * Holds a dark background and confirm and cancel buttons; SetBackButton pushes BtnCancel onto
 * StackBackButton.
 */
using UnityEngine;



namespace NGameObject.NControl
{
    public class PartyChannelAwayPopup : IControl
    {
        public GameObject DarkBackGround;
        public UIBase.NComponent.CUIButton BtnCancel;
        public UIBase.NComponent.CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnCancel);
        }
    }
}
