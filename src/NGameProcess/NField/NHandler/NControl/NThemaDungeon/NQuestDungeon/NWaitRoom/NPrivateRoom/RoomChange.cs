/*
 * On release, shows the private room's room-change confirmation object and pushes
 * BtnRoomChangeCancel onto the back-button stack. RoomChangeCancel hides the same object again.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NPrivateRoom
{
	public class RoomChange : NBase.NObject.IHandler
	{
		public RoomChange()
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
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.PrivateRoom control = objectField.QuestDungeonWaitRoom.Control.PrivateRoom;

            control.RoomChangeObject.SetActive(true);
            NGameObject.NControl.StackBackButton.Push(control.BtnRoomChangeCancel);
        }
    }
}
