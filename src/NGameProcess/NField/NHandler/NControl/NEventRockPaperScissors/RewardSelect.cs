/*
 * Shows info for a pressed rock-paper-scissors reward item. The item is read from Temp's Key with
 * an as cast, so a key of another type passes null to SetRewardInfo. The whole call is skipped
 * when the event object is null.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NControl;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class RewardSelect : NBase.NObject.IHandler
	{
		public RewardSelect() {}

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
			NGameObject.NControl.NEventRockPaperScissors.RewardItem rewardItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NEventRockPaperScissors.RewardItem;
			NGameProcess.NField.NFunction.EventRockPaperScissors.SetRewardInfo(rewardItem);
		}
	}
}
