/*
 * Hides the room-change confirmation object that BtnRoomChange showed. No request is sent, so the
 * room stays as it is, and the handlers installed on opening stay attached to the buttons.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NControl.NEliteWaitRoom;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPrivateRoom.NRoomChange
{
	public class BtnRoomChangeCancel : NBase.NObject.IHandler
	{
		public BtnRoomChangeCancel() {}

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
			PrivateRoom control = field.EliteWaitRoom.Control.PrivateRoom;
			control.RoomChangeObject.SetActive(false);
		}
	}
}
