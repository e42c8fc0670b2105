/*
 * On release, hides the private room's room-change confirmation object that the RoomChange handler
 * showed. Nothing is sent to the server, and this handler does not touch the back-button stack.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NPrivateRoom.NRoomChange
{
	public class RoomChangeCancel : NBase.NObject.IHandler
	{
		public RoomChangeCancel()
		{
		}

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
			Field objectField = Static.Instance.Field;
			NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.PrivateRoom control = objectField.QuestDungeonWaitRoom.Control.PrivateRoom;

            control.RoomChangeObject.SetActive(false);
		}
	}
}
