/*
 * Closes the ranking popup. The main menu is enabled again only when Menu.CheckMemory returns
 * true.
 */
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class Close : NBase.NObject.IHandler
	{
		public Close()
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
			NGameProcess.NField.NFunction.RankingPopup.Close();
			if (NGameProcess.NField.NFunction.NUI.Menu.CheckMemory())
			{
				NGameProcess.NField.NFunction.NUI.Menu.Enable();
			}
		}
	}
}
