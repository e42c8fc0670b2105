/*
 * Confirms the elite dungeon warning popup for the list entry currently selected on the shared
 * control. It resets that entry's cash revive count, sends a create or quick-enter request chosen
 * by the control's EEnterType, and then hides the popup.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon.NWarnningPopup
{
	public class BtnConfirm : NBase.NObject.IHandler
	{
		public BtnConfirm() {}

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
			NGameObject.NControl.EliteDungeon self = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;

			NGameObject.NControl.NEliteDungeon.DungeonInfo current = self.GetListItem(self.CurrentListItemIndex);
			Logic.Static.Entity.User.Property.Elite.InitCashReviveCount(current.Flyweight);

			// An EEnterType other than Create or QuickEnter sends no request, but the popup is
			// still hidden.
			if (NGameObject.NControl.EliteDungeon.EnterType.Create == self.EEnterType)
			{
				Logic.NPerform.NGame.NElite.CQ_Create.Send(current.Flyweight.Index.Value);
			}
			else if (NGameObject.NControl.EliteDungeon.EnterType.QuickEnter == self.EEnterType)
			{
				Logic.NPerform.NGame.NElite.CQ_QuickEnter.Send(current.Flyweight.Index.Value,true);
				//강제 입장
			}
			self.WarnningPopup.gameObject.SetActive(false);


		}
	}
}
