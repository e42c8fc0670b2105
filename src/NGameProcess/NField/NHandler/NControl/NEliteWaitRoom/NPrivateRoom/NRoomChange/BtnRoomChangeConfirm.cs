/*
 * Sends the room change request for the private elite wait room. Unlike the cancel handler, it
 * does not hide the confirmation object itself.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NControl.NEliteWaitRoom;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPrivateRoom.NRoomChange
{
	public class BtnRoomChangeConfirm : NBase.NObject.IHandler
	{
		public BtnRoomChangeConfirm() {}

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
			Logic.NPerform.NGame.NElite.CQ_RoomChange.Send();
		}
	}
}
