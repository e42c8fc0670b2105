/*
 * Invites every row of the wait room invite list at once. It marks the popup as fully invited and
 * disables each row's button. It then sends one friend or guild invite per row, depending on the
 * tab recorded in ETabType.
 */
using NGameObject.NObject;
using NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NInvitePopup
{
	public class InviteAll : NBase.NObject.IHandler
	{
		public InviteAll( )
		{
		}

		public void OnDown( )
		{
		}

		public void OnLongDown( )
		{
		}

		public void OnHover( )
		{
		}

		public void OnUp( )
		{
			NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoom = Static.Instance.Field.NetPyramidWaitRoom.Control;
			// InviteCount is set to the whole list size before any request goes out; four rows
			// give 4.
			waitRoom.InvitePopup.InviteCount = waitRoom.InvitePopup.ListInvite.Count;
			// The all-invite button swaps to its disabled form, the same state InviteFriend and
			// InviteGuilder reach once no row remains invitable.
			waitRoom.InvitePopup.AllInviteEnableButton.gameObject.SetActive(false);
			waitRoom.InvitePopup.AllInviteDisableButton.SetActive(true);
				
			foreach (UIBase.NComponent.NList.ListItem item in waitRoom.InvitePopup.ListInvite.ListItem)
			{
				// Each row is disabled whatever the tab, so on the None tab the rows are disabled
				// but no request is sent.
				InviteItem inviteItem = item.Item as InviteItem;
				inviteItem.BtnInviteEnable.gameObject.SetActive(false);
				inviteItem.BtnInviteDisable.SetActive(true);
				
				// On the Friend tab the character number and name are sent; on the Guild tab the
				// row's guild number is sent as well.
				if (waitRoom.InvitePopup.ETabType == NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.InvitePopup.TabType.Friend)
				{
					Logic.NPerform.NGame.NThemaDungeon.QA_InviteFriend.Send(inviteItem.charNo, inviteItem.charName);
				}
				else if (waitRoom.InvitePopup.ETabType == NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.InvitePopup.TabType.Guild)
				{
					Logic.NPerform.NGame.NThemaDungeon.QA_InviteGuilder.Send(inviteItem.guildNo, inviteItem.charNo, inviteItem.charName);
				}
			}
		}
	}
}
