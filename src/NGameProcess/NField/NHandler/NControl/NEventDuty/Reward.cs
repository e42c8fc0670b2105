/*
 * Hands the event duty reward request to EventDuty.SendReward when the button is released.
 */
using UnityEngine;
using Logic.NPerform;


namespace NGameProcess.NField.NHandler.NControl.NEventDuty
{
	public class Reward : NBase.NObject.IHandler
	{
		public Reward() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventDuty.SendReward();
		}
	}
}
