/*
 * On release, shrinks the chatting panel on the main interface through ChattingPanel.Reduce. The
 * other events are empty.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NChattingPanel
{
	public class Reduce : IHandler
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
			ChattingPanel.Reduce();
		}
	}
}
