/*
 * Invites one guild member whose guild number, character number and name were fixed at
 * construction. The pressed list item comes from Temp's Key and has its invite button swapped for
 * the disabled object before the guild invite request is sent.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;

using NGameObject.NControl.NEliteWaitRoom;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList
{
	public class BtnInviteGuilder : NBase.NObject.IHandler
	{
		private ulong guildNo;
		private ulong charNo;
		private string charName;
		public BtnInviteGuilder(ulong guildNo, ulong charNo,string charName)
		{
			this.guildNo = guildNo;
			this.charNo = charNo;
			this.charName = charName;
		}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			EliteInviteItem btn = UIBase.NComponent.Static.Instance.Temp.Key as EliteInviteItem;
			btn.BtnInviteEnable.gameObject.SetActive(false);
			btn.BtnInviteDisable.SetActive(true);
			Logic.NPerform.NGame.NElite.CQ_InviteGuilder.Send(guildNo,charNo,charName);
			{
				NGameObject.NControl.EliteWaitRoom self = NGameObject.NObject.Static.Instance.Field.EliteWaitRoom.Control;
				// If any entry still shows an active invite button, the method returns and the
				// all-invite button stays enabled. Once every entry is invited, the all-invite
				// button is switched to its disabled object.
				foreach (UIBase.NComponent.NList.ListItem pair in self.InvitePopup.ListInvite.ListItem)
				{
					NGameObject.NControl.NEliteWaitRoom.EliteInviteItem item = pair.Item as NGameObject.NControl.NEliteWaitRoom.EliteInviteItem;
					if (item.BtnInviteEnable.gameObject.activeInHierarchy)
					{
						return;
					}
				}
				self.InvitePopup.BtnAllInviteEnable.gameObject.SetActive(false);
				self.InvitePopup.BtnAllInviteDisable.SetActive(true);
			}
		}
	}
}
