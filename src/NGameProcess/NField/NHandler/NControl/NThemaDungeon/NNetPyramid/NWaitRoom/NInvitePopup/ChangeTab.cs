/*
 * Switches the wait room invite popup to the tab whose type is carried in the shared Temp key.
 */
using System;
using NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NInvitePopup
{
	public class ChangeTab : NBase.NObject.IHandler
	{
		public ChangeTab( )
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
			// The key is unboxed as Int32 and then cast to TabType. A boxed value of an
			// incompatible type throws InvalidCastException, and a null key throws
			// NullReferenceException.
			NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.InvitePopup.TabType type = (InvitePopup.TabType)(Int32)Static.Instance.Temp.Key;
			WaitRoom.InvitePopup.ChangeTab(type);
		}
	}
}
