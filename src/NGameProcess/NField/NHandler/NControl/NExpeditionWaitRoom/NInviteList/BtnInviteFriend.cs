/*
 * Invites one friend from the invite list. The character number and name are fixed at
 * construction, while the pressed row comes from Temp.Key. The handler disables that row, sends
 * the friend invite, then disables the all-invite button only if no row still shows an enabled
 * invite button.
 */
using NBase;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList
{
    /// <summary>
    /// 친구 초대하기
    /// </summary>
    public class BtnInviteFriend : NBase.NObject.IHandler
    {
        /// <summary>
        /// charNo and charName come from the constructor and are passed unchanged to
        /// QA_InviteFriend on every release.
        /// </summary>
        private ulong charNo;

        private string charName;

        public BtnInviteFriend(ulong charNo, string charName)
        {
            this.charNo = charNo;
            this.charName = charName;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // Temp.Key must hold the pressed row's ExpeditionInviteItem. That row is disabled
            // before the scan below, so the scan counts it as invited.
            NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem inviteItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem;
            inviteItem.BtnInviteEnable.gameObject.SetActive(false);
            inviteItem.BtnInviteDisable.SetActive(true);
            Logic.NPerform.NGame.NExpedition.QA_InviteFriend.Send(charNo, charName);

            NGameObject.NControl.ExpeditionWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control;

            foreach (UIBase.NComponent.NList.ListItem listItem in controlObject.InvitePopup.ListInvite.ListItem)
            {
                NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem personal = listItem.Item as NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem;

                // activeInHierarchy is also false when a parent is inactive, so a row hidden along
                // with its parent counts as invited.
                if (personal.BtnInviteEnable.gameObject.activeInHierarchy == true)
                {
                    //하나라도 초대하기 버튼이 활성화 되면 모두 초대하기는 비활성 처리하지 않는다
                    return;
                }
            }

            controlObject.InvitePopup.BtnAllInviteEnable.gameObject.SetActive(false);
            controlObject.InvitePopup.BtnAllInviteDisable.SetActive(true);
        }
    }
}
