/*
 * Closes the elite dungeon warning popup on release by deactivating its object on the shared elite
 * dungeon control. The other press events do nothing.
 */
using UnityEngine;

using UIBase.NComponent;


namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon.NWarnningPopup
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
			NGameObject.NControl.EliteDungeon self = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			self.WarnningPopup.gameObject.SetActive(false);
		}
	}
}
