/*
 * Confirm/cancel popup with no text. Open shows it and passes BtnCancel to StackBackButton.Push,
 * and Close only hides it.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup
{
    public class PartyLeave : MonoBehaviour
    {
        public CUIButton BtnCancel;

        public CUIButton BtnConfirm;

        public void Open()
        {
            this.gameObject.SetActive(true);
            StackBackButton.Push(this.BtnCancel);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
        }
    }
}
