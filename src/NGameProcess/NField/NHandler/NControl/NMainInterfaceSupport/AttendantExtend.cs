/*
 * Reacts to a button release by calling AttendentMonth.NewOpen with false. The down, long-press
 * and hover callbacks are empty.
 */
using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NUI;

using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport
{
	public class AttendantExtend : IHandler
	{
		public AttendantExtend()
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
			NGameProcess.NField.NFunction.AttendentMonth.NewOpen(false);
		}
	}
}
