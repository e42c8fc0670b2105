/*
 * Closes the rock-paper-scissors reward info on release. When the field has no event object, the
 * call is skipped and the button does nothing.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class RewardClose : NBase.NObject.IHandler
	{
		public RewardClose() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.EventRockPaperScissors == null)
			{
				return;
			}
			NGameProcess.NField.NFunction.EventRockPaperScissors.CloseRewardInfo();
		}
	}
}
