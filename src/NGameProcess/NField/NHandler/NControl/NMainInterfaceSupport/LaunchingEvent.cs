/*
 * Reacts to a button release by calling LaunchingEventReward.Open with no arguments. The down,
 * long-press and hover callbacks are empty.
 */
using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NUI;

using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport
{
	public class LaunchingEvent : IHandler
	{
		public LaunchingEvent()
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
			NGameProcess.NField.NFunction.LaunchingEventReward.Open();
		}
	}
}
