/*
 * Opens the private room's room-change confirmation. It shows the confirmation object, installs
 * cancel and confirm handlers on its two buttons, and pushes the cancel button onto
 * StackBackButton.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NControl.NEliteWaitRoom;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NControl;
using NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPrivateRoom.NRoomChange;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPrivateRoom
{
	public class BtnRoomChange : NBase.NObject.IHandler
	{
		public BtnRoomChange() {}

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
			control.RoomChangeObject.SetActive(true);

			// New handler instances replace the previous ones each time the confirmation opens.
			// Both handler classes hold no fields, so replacing them does not change behaviour.
			control.BtnRoomChangeCancel.Handler = new BtnRoomChangeCancel();
			control.BtnRoomChangeConfirm.Handler = new BtnRoomChangeConfirm();
			StackBackButton.Push(control.BtnRoomChangeCancel);



		}
	}
}
