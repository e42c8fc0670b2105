/*
 * Confirm popup for following a user. Both Open overloads show it and pass BtnClose to
 * StackBackButton.Push; they differ only in which title is made active.
 */
using UIBase.NComponent;
using UIBase.NObject;
using NGameProcess.NField.NFunction;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup
{
    public class FriendFollowConfirm : MonoBehaviour
    {
        public CUIButton BtnConfirm;

        public CUIButton BtnClose;

        public CUIText TextMessage;

        public GameObject Title_Friend;
        public GameObject Title_Party;

        /// <summary>
        /// Created together with the component, so the field is not null before anything fills it.
        /// </summary>
        public SelectUserData SelectUserData = new SelectUserData();

        public void Open()
        {
            Title_Friend.SetActive(true);
            Title_Party.SetActive(false);

            this.gameObject.SetActive(true);

            StackBackButton.Push(this.BtnClose);
        }

        /// <summary>
        /// Shows the party title whatever value openType holds.
        /// </summary>
        public void Open(FriendFollow.EType openType)
        {
            Title_Friend.SetActive(false);
            Title_Party.SetActive(true);

            this.gameObject.SetActive(true);

            StackBackButton.Push(this.BtnClose);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
        }
    }
}
