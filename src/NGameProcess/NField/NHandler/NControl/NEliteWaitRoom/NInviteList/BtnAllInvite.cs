/*
 * Invites every entry in the wait room invite list at once. It records the list count as
 * InviteCount and swaps the all-invite button for its disabled object. For each entry it then
 * disables that entry's own invite button and sends a friend or guild invite, depending on the
 * popup's current tab.
 */
using UnityEngine;

using NGameObject.NObject.NField.NControl;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using NGameObject.NControl.NEliteWaitRoom;


namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList
{
	public class BtnAllInvite : NBase.NObject.IHandler
	{
		public BtnAllInvite() {}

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
			NGameObject.NControl.EliteWaitRoom self = NGameObject.NObject.Static.Instance.Field.EliteWaitRoom.Control;
			self.InvitePopup.InviteCount = self.InvitePopup.ListInvite.Count;
			self.InvitePopup.BtnAllInviteEnable.gameObject.SetActive(false);
			self.InvitePopup.BtnAllInviteDisable.SetActive(true);
			foreach (UIBase.NComponent.NList.ListItem pair in self.InvitePopup.ListInvite.ListItem)
			{
				NGameObject.NControl.NEliteWaitRoom.EliteInviteItem item = pair.Item as NGameObject.NControl.NEliteWaitRoom.EliteInviteItem;
				item.BtnInviteEnable.gameObject.SetActive(false);
				item.BtnInviteDisable.SetActive(true);
				// A tab other than Friend or Guild still disables every button but sends no
				// invite.
				if (InvitePopup.TabType.Friend == self.InvitePopup.ETabType)
				{
					Logic.NPerform.NGame.NElite.CQ_InviteFriend.Send(item.charNo,item.charName);
				}
				else if (InvitePopup.TabType.Guild == self.InvitePopup.ETabType)
				{
					Logic.NPerform.NGame.NElite.CQ_InviteGuilder.Send(item.guildNo,item.charNo, item.charName);
				}
			}
		}
	}
}
