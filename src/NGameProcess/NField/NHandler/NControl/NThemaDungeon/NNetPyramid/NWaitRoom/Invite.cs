/*
 * Opens the wait room invite popup on its friend tab. ETabType is first reset to None, and Open is
 * then given Friend. InviteAll later reads ETabType to choose between friend and guild invites.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom
{
	public class Invite : NBase.NObject.IHandler
	{
		public Invite( )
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.InvitePopup invite = field.NetPyramidWaitRoom.Control.InvitePopup;
			invite.ETabType = NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.InvitePopup.TabType.None;
			NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.WaitRoom.InvitePopup.Open( NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.InvitePopup.TabType.Friend );
		}
	}
}
