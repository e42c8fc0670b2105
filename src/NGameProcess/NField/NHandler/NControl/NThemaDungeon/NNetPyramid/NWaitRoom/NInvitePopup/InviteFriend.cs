/*
 * Invites one friend from a row of the invite list, with the target fixed at construction. On
 * release it disables the pressed row's button and sends the invite. The all-invite button is
 * disabled once no row remains invitable.
 */
using NGameObject.NObject;
using NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NInvitePopup
{
	public class InviteFriend : NBase.NObject.IHandler
	{
		/// <summary>
		/// Character number and name sent with the invite; only the constructor sets them.
		/// </summary>
		private ulong charNo;
        private string charName;
		public InviteFriend( ulong charNo, string charName)
		{
			this.charNo = charNo;
            this.charName = charName;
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
			// The pressed row comes from the shared Temp key, not from the stored fields.
			InviteItem owner = UIBase.NComponent.Static.Instance.Temp.Key as InviteItem;
			owner.BtnInviteEnable.gameObject.SetActive(false);
			owner.BtnInviteDisable.SetActive(true);
			
			Logic.NPerform.NGame.NThemaDungeon.QA_InviteFriend.Send(charNo, charName);
			
			NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoomControl = Static.Instance.Field.NetPyramidWaitRoom.Control;
			foreach(UIBase.NComponent.NList.ListItem item in waitRoomControl.InvitePopup.ListInvite.ListItem )
			{
				InviteItem spirit = item.Item as InviteItem;
				// Any row whose enable button is still active in the hierarchy ends the method and
				// keeps all-invite available. For example, with three rows of which two are
				// already invited, inviting the third falls through and disables all-invite.
				if (spirit.BtnInviteEnable.gameObject.activeInHierarchy)
				{
					return;
				}
			}
			
			waitRoomControl.InvitePopup.AllInviteEnableButton.gameObject.SetActive(false);
			waitRoomControl.InvitePopup.AllInviteDisableButton.SetActive(true);
		}
	}
}
