/*
 * Sends the reward request for the serial event through the combined duty function on release.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NEventSerial
{
	public class Reward : NBase.NObject.IHandler
	{
		public Reward() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.SendReward();
		}
	}
}
