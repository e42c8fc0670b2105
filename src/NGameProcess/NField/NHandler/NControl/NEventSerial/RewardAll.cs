/*
 * Requests all serial event rewards at once through EventSerial.SendRewardAll. The single-reward
 * button is NEventSerial.Reward.
 */
using UnityEngine;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NEventSerial
{
	internal class RewardAll : NBase.NObject.IHandler
	{
		public RewardAll() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.EventSerial.SendRewardAll();
		}
	}
}
