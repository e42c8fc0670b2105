/*
 * Invites one guild member from the invite list. Guild number, character number and name are fixed
 * at construction. The pressed row arrives through Temp.Key and is disabled, and QA_InviteGuilder
 * is sent. The shared all-invite button is switched off only after every row's invite button is
 * inactive.
 */
using NBase;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList
{
    /// <summary>
    /// 길드원 초대하기
    /// </summary>
    public class BtnInviteGuilder : NBase.NObject.IHandler
    {
        /// <summary>
        /// guildNo, charNo and charName are passed to QA_InviteGuilder in that order on every
        /// release.
        /// </summary>
        private ulong guildNo;

        private ulong charNo;

        private string charName;

        public BtnInviteGuilder(ulong guildNo, ulong charNo, string charName)
        {
            this.guildNo = guildNo;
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
            // This row must be disabled first; otherwise the scan below would find it still
            // enabled and return early every time.
            NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem inviteItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem;
            inviteItem.BtnInviteEnable.gameObject.SetActive(false);
            inviteItem.BtnInviteDisable.SetActive(true);
            Logic.NPerform.NGame.NExpedition.QA_InviteGuilder.Send(guildNo, charNo, charName);

            NGameObject.NControl.ExpeditionWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control;

            foreach (UIBase.NComponent.NList.ListItem listItem in controlObject.InvitePopup.ListInvite.ListItem)
            {
                NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem guild = listItem.Item as NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem;

                // The loop returns at the first enabled row. For example, with three rows where
                // only the second is still enabled, it stops there and the all-invite button is
                // left as it is.
                if (guild.BtnInviteEnable.gameObject.activeInHierarchy == true)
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
