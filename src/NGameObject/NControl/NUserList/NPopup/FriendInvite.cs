/*
 * Confirm/cancel popup with a name text. Open shows it with the given name and passes BtnCancel to
 * StackBackButton.Push. Close hides it and empties the name.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup
{
    public class FriendInvite : MonoBehaviour
    {
        public CUIButton BtnCancel;

        public CUIButton BtnConfirm;

        public CUIText TextName;

        public void Open(string name)
        {
            this.gameObject.SetActive(true);
            this.TextName.SetText(name);
            StackBackButton.Push(this.BtnCancel);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
            this.TextName.SetText(string.Empty);
        }
    }
}
