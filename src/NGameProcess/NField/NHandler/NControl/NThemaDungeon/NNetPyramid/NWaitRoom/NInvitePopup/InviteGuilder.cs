/*
 * Invites one guild member from the invite list. Like the friend handler, it disables the pressed
 * row, sends the invite and disables the all-invite button once every row is done. Its request
 * also carries the guild number.
 */
using NGameObject.NObject;
using NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NInvitePopup
{
	public class InviteGuilder : NBase.NObject.IHandler
	{
		/// <summary>
		/// Guild number, character number and name for the invite, all fixed by the constructor.
		/// </summary>
		private ulong guildNo;
		private ulong charNo;
        private string charName;

		public InviteGuilder( ulong guildNo, ulong charNo, string charName)
		{
			this.guildNo = guildNo;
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
			// The pressed row is read from the shared Temp key; its enable button is hidden and
			// its disabled button shown before the request is sent.
			InviteItem owner = UIBase.NComponent.Static.Instance.Temp.Key as InviteItem;
			owner.BtnInviteEnable.gameObject.SetActive(false);
			owner.BtnInviteDisable.SetActive(true);
			
			Logic.NPerform.NGame.NThemaDungeon.QA_InviteGuilder.Send(guildNo, charNo, charName);
			NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom waitRoomControl = NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom.Control;
			// The scan stops at the first row that is still invitable. Only a list with no such
			// row, such as a single-row list after this press, reaches the all-invite swap.
			foreach(UIBase.NComponent.NList.ListItem item in waitRoomControl.InvitePopup.ListInvite.ListItem )
			{
				InviteItem spirit = item.Item as InviteItem;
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
