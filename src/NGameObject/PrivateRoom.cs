/*
 * Holds the host and entrant controls of a private wait room, along with a room-change
 * confirmation panel.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpeditionWaitRoom
		{
			public class PrivateRoom : MonoBehaviour
			{
				public GameObject MasterObject;
				public UIBase.NComponent.CUIButton BtnRoomChange;
				public UIBase.NComponent.CUIButton BtnInvite;
				public UIBase.NComponent.CUIButton BtnStart;
				public UIBase.NComponent.CUIButton BtnMasterExit;

				public GameObject EntryObject;
				public UIBase.NComponent.CUIButton BtnEntryExit;

				public GameObject RoomChangeObject;
				public UIBase.NComponent.CUIButton BtnRoomChangeCancel;
				public UIBase.NComponent.CUIButton BtnRoomChangeConfirm;

				/// <summary>
				/// Only hides the room-change panel; the host and entrant objects keep their
				/// current state.
				/// </summary>
				public void Open()
				{
					RoomChangeObject.SetActive(false);
				}
			}
		}
	}
}
