/*
 * On release, opens the chat macro window through ChatMacro.Open. The other events do nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NChattingPanel
{
	public class OpenMacro : IHandler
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
			ChatMacro.Open();
		}
	}
}
