/*
 * Invites every entry in the invite popup's list at once. It records the list size as InviteCount
 * and swaps the all-invite button to its disabled object. Then, for each list item, it disables
 * that row's own invite button and sends a friend or guild invite, depending on the popup's
 * current tab.
 */
using NBase;
using NGameObject;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NInviteList
{
    /// <summary>
    /// 모두 초대
    /// </summary>
    public class BtnAllInvite : NBase.NObject.IHandler
    {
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
            NGameObject.NControl.ExpeditionWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control;
            // InviteCount is set to the full list size before any request goes out; for example,
            // five listed rows give 5.
            controlObject.InvitePopup.InviteCount = controlObject.InvitePopup.ListInvite.Count;
            controlObject.InvitePopup.BtnAllInviteEnable.gameObject.SetActive(false);
            controlObject.InvitePopup.BtnAllInviteDisable.SetActive(true);

            foreach (ListItem listItem in controlObject.InvitePopup.ListInvite.ListItem)
            {
                NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem expeditionInviteItem = listItem.Item as NGameObject.NControl.NExpeditionWaitRoom.ExpeditionInviteItem;
                // Each row is switched to its disabled button, as the single-invite handlers do
                // for one row.
                expeditionInviteItem.BtnInviteEnable.gameObject.SetActive(false);
                expeditionInviteItem.BtnInviteDisable.SetActive(true);

                // The tab is checked once per row. A tab that is neither Friend nor Guild still
                // disables every button but sends no request.
                if (NGameObject.NControl.NExpeditionWaitRoom.InvitePopup.TabType.Friend == controlObject.InvitePopup.ETabType)
                {
                    Logic.NPerform.NGame.NExpedition.QA_InviteFriend.Send(expeditionInviteItem.charNo, expeditionInviteItem.charName);
                }
                else
                {
                    if (NGameObject.NControl.NExpeditionWaitRoom.InvitePopup.TabType.Guild == controlObject.InvitePopup.ETabType)
                    {
                        Logic.NPerform.NGame.NExpedition.QA_InviteGuilder.Send(expeditionInviteItem.guildNo, expeditionInviteItem.charNo, expeditionInviteItem.charName);
                    }
                }
            }
        }
    }
}
