/*
 * References the private room's controls in two groups, MasterObject and EntryObject, which
 * QuestWaitRoom shows one at a time by role, plus a room-change prompt.
 */
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom
{
	public class PrivateRoom : MonoBehaviour
	{
		/*
		 * Component
		 */
        public GameObject MasterObject;
        public UIBase.NComponent.CUIButton BtnRoomChange;
		public UIBase.NComponent.CUIButton BtnInvite;
		public UIBase.NComponent.CUIButton BtnStart;
		public UIBase.NComponent.CUIButton BtnMasterExit;
        public UIBase.NComponent.CUIButton BtnMasterAutoHunt;

		public GameObject EntryObject;
        public UIBase.NComponent.CUIButton BtnEntryExit;
		public UIBase.NComponent.CUIButton BtnEntryAutoHunt;

		public GameObject RoomChangeObject;
		public UIBase.NComponent.CUIButton BtnRoomChangeCancel;
        public UIBase.NComponent.CUIButton BtnRoomChangeConfirm;

		/// <summary>
		/// QuestWaitRoom calls this only for the master when the private room opens, so the
		/// master's room-change prompt starts hidden.
		/// </summary>
		public void Open()
		{
			RoomChangeObject.SetActive(false);
		}
	}
}
