/*
 * Sends an auto-hunt toggle for the net pyramid wait room, but only when the room's master presses
 * the button.
 */
using Logic.NPerform.NGame.NThemaDungeon;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom
{
	public class ChangeAutoHunt : NBase.NObject.IHandler
	{
		public ChangeAutoHunt( )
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
			// The local player's CharNo must equal the room's MasterCharNo; a press by any other
			// member returns without sending.
			if( Logic.Static.Entity.User.Property.Player.CharNo != field.NetPyramidWaitRoom.MasterCharNo )
			{
				return;
			}
			
			CN_ChangeAutoHunt.Send();
		}
	}
}
