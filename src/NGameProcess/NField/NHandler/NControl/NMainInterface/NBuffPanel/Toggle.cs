/*
 * On release, opens the buff panel when IsActivePanel reports it inactive, and closes it
 * otherwise.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NBuffPanel
{
	public class Toggle : IHandler
	{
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
			var actived = BuffPanel.IsActivePanel();
			if (false == actived)
			{
				BuffPanel.Open();
			}
			else
			{
				BuffPanel.Close();
			}
		}
	}
}
