/*
 * On release, sends an invite to every entry in the invite popup's list and switches each row, and
 * the popup's invite-all button, to their disabled look. The request type follows the popup's
 * current tab: friend invites on Friend, guild-member invites on Guild. On any other tab, only the
 * buttons change.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NInvitePopup
{
	public class InviteAll : NBase.NObject.IHandler
	{
		public InviteAll()
		{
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
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom control = objectField.QuestDungeonWaitRoom.Control;

            // InviteCount takes the list count before any request goes out, whatever the tab; for
            // example, 5 listed players give 5.
            control.InvitePopup.InviteCount = control.InvitePopup.ListInvite.Count;
            control.InvitePopup.AllInviteEnableButton.gameObject.SetActive(false);
            control.InvitePopup.AllInviteDisableButton.SetActive(true);
            foreach (UIBase.NComponent.NList.ListItem item in control.InvitePopup.ListInvite.ListItem)
            {
                NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem element = item.Item as NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem;
                element.BtnInviteEnable.gameObject.SetActive(false);
                element.BtnInviteDisable.SetActive(true);

                // The tab test runs once per row inside the loop, so each row's own button is
                // disabled even when no request is sent for it.
                if (control.InvitePopup.ETabType == NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType.Friend)
                {
                    Logic.NPerform.NGame.NThemaDungeon.QA_InviteFriend.Send(element.charNo, element.charName);
                }
                else if (control.InvitePopup.ETabType == NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType.Guild)
                {
                    Logic.NPerform.NGame.NThemaDungeon.QA_InviteGuilder.Send(element.guildNo, element.charNo, element.charName);
                }
            }
		}
	}
}
