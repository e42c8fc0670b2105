/*
 * Same flow as the friend-invite row handler, but for a guild member: it stores the guild number,
 * character number and name, and on release sends a guild-member invite with all three. After
 * disabling the pressed row's button, it scans the list and disables invite-all only when no row
 * has an active invite button left.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NInvitePopup
{
	public class InviteGuilder : NBase.NObject.IHandler
	{
		ulong guildNo;
		ulong charNo;
		string charName;
		public InviteGuilder(ulong guildNo, ulong charNo, string charName)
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
            // The pressed row is read from the shared temp key, which must refer to an InviteItem
            // at this point.
            NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem element = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem;
            element.BtnInviteEnable.gameObject.SetActive(false);
            element.BtnInviteDisable.SetActive(true);

            Logic.NPerform.NGame.NThemaDungeon.QA_InviteGuilder.Send(this.guildNo, this.charNo, this.charName);

            NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom control = Static.Instance.Field.QuestDungeonWaitRoom.Control;
            {
                foreach (UIBase.NComponent.NList.ListItem item in control.InvitePopup.ListInvite.ListItem)
                {
                    NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem temp = item.Item as NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem;
                    // activeInHierarchy is also false when a parent object is inactive, so a row
                    // under a hidden parent counts as already invited.
                    if (temp.BtnInviteEnable.gameObject.activeInHierarchy == true)
                    {
                        return;
                    }
                }
            }
            control.InvitePopup.AllInviteEnableButton.gameObject.SetActive(false);
            control.InvitePopup.AllInviteDisableButton.SetActive(true);
        }
	}
}
