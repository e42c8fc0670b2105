/*
 * Hides the one-more popup on the elite dungeon reward screen when released. The reward screen
 * itself stays loaded, and the other events do nothing.
 */
using UnityEngine;

using UIBase.NComponent;


namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonReward
{
	public class BtnCancel : NBase.NObject.IHandler
	{
		public BtnCancel() {}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.EliteDungeonReward.Control.OneMorePopup.gameObject.SetActive(false);
		}
	}
}
