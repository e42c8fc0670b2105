/*
 * Closes the elite dungeon booty popup through its static Close call on release. Press, long press
 * and hover are ignored.
 */
using UnityEngine;

using UIBase.NComponent;


namespace NGameProcess.NField.NHandler.NControl.NEliteDungeonBootyPopup
{
	public class Close : NBase.NObject.IHandler
	{
		public Close() {}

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
			NGameObject.NObject.NField.NControl.EliteDungeonBootyPopup.Close();
		}
	}
}
