/*
 * On release, opens the wait room's invite popup and passes the Friend tab to Open.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom
{
	public class Invite : NBase.NObject.IHandler
	{
		public Invite()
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

            NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup controlInvitePopup = objectField.QuestDungeonWaitRoom.Control.InvitePopup;
            // ETabType is set to None here, and Open then receives Friend. InviteAll reads
            // ETabType to choose between friend and guild invites, so this value decides which
            // request that button sends.
            controlInvitePopup.ETabType = NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType.None;
            NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.InvitePopup.Open(NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType.Friend);
        }
	}
}
