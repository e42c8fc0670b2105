/*
 * On release, switches the invite popup to the tab whose value is held in
 * UIBase.NComponent.Static.Instance.Temp.Key, cast to the popup's TabType.
 */
using UnityEngine;

using UIBase;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom.NInvitePopup
{
	public class ChangeTab : NBase.NObject.IHandler
	{
		public ChangeTab()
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
            // Temp.Key is shared UI state, so it must still hold the pressed tab's value when OnUp
            // runs.
            NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType eTabType = (NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.InvitePopup.ChangeTab(eTabType);
		}
	}
}
