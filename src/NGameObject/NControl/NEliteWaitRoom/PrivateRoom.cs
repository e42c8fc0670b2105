/*
 * Holds the private room's buttons in master, entry and room-change groups. Open hides only the
 * room-change group and leaves the master and entry groups as they are.
 */
using UnityEngine;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEliteWaitRoom
{
	public class PrivateRoom : MonoBehaviour
	{
		public GameObject MasterObject;
		public UBNC.CUIButton BtnRoomChange;
		public UBNC.CUIButton BtnInvite;
		public UBNC.CUIButton BtnStart;
		public UBNC.CUIButton BtnMasterExit;

		public GameObject EntryObject;
		public UBNC.CUIButton BtnEntryExit;

		public GameObject RoomChangeObject;
		public UBNC.CUIButton BtnRoomChangeCancel;
		public UBNC.CUIButton BtnRoomChangeConfirm;

		public void Open()
		{
			this.RoomChangeObject.SetActive(false);
		}
	}
}
