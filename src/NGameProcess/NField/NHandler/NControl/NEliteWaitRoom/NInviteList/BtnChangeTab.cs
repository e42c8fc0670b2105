/*
 * Switches the invite popup's tab. The tab is read by casting the Key of the UI framework's Temp
 * component to InvitePopup.TabType, so the pressed tab button must carry its tab value as that
 * key.
 */
using UnityEngine;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using NGameObject.NControl.NEliteWaitRoom;


namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList
{
	public class BtnChangeTab : NBase.NObject.IHandler
	{
		public BtnChangeTab() {}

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
			InvitePopup.TabType tabType = (InvitePopup.TabType)Static.Instance.Temp.Key;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.EliteWaitRoom control = field.EliteWaitRoom.Control;
			control.InvitePopup.ChangeTab(tabType);


		}
	}
}
