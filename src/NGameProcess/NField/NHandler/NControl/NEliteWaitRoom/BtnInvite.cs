/*
 * Opens the invite popup owned by the elite wait room control. What the popup lists, and which tab
 * it starts on, is decided inside InvitePopup.Open.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NControl.NEliteWaitRoom;


namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom
{
	public class BtnInvite : NBase.NObject.IHandler
	{
		public BtnInvite() {}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.EliteWaitRoom control = field.EliteWaitRoom.Control;
			NGameObject.NControl.NEliteWaitRoom.InvitePopup invitePopup = control.InvitePopup;
			invitePopup.Open();
		}
	}
}
