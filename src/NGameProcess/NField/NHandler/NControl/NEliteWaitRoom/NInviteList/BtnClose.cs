/*
 * Closes the wait room invite popup through its own Close method on release. No invite requests
 * are sent or cancelled here.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;


namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList
{
	public class BtnClose : NBase.NObject.IHandler
	{
		public BtnClose() {}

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
			field.EliteWaitRoom.Control.InvitePopup.Close();
		}
	}
}
