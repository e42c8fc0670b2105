/*
 * On release, only sends the room-change request to the server; this handler changes no UI state.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NPrivateRoom.NRoomChange
{
	public class RoomChangeConfirm : NBase.NObject.IHandler
	{
		public RoomChangeConfirm()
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
            Logic.NPerform.NGame.NThemaDungeon.CN_RoomChange.Send();
        }
    }
}
