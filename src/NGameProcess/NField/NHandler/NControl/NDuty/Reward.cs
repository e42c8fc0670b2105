/*
 * Claims the reward of a single duty row when the row's button is released. The row is read from
 * the component temp key. Rows in the Clear state show a notice and rows in the Complete state are
 * ignored. Any other row is recorded in dicReward and one QA_Reward request is sent for it.
 */
using System;
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl.NDuty;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NDuty;

namespace NGameProcess.NField.NHandler.NControl.NDuty
{
	class Reward : IHandler
    {
		NBase.NObject.NFlyweight.Asset clearSoundSoundAssetFlyweight;
		NBase.NObject.NFlyweight.Asset clearBaseSoundSoundAssetFlyweight;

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
			NGameObject.NControl.Duty dutyController = NGameObject.NObject.Static.Instance.Field.Duty.Control;

			// The temp key must hold a DutyListItem, or the as-cast yields null before State is
			// read.
			DutyListItem pDutyListItem = UIBase.NComponent.Static.Instance.Temp.Key as DutyListItem;

			if (pDutyListItem.State == DutyListItem.EState.Clear)
			{
				// A Clear row whose type is neither Daily nor Serial returns with no notice.
				if (pDutyListItem.Type == DutyListItem.EType.Daily)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Duty_IncompleteDaily");
				}
				else if (pDutyListItem.Type == DutyListItem.EType.Serial)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Duty_IncompleteSerial");
				}
    
				return;
			}

			if (pDutyListItem.State == DutyListItem.EState.Complete)
			{
				return;
			}

			// Marks a single claim in progress, as opposed to the claim-all path, which sets
			// isRewardAll to true.
			dutyController.receivingReward = true;
			dutyController.isRewardAll = false;

			dutyController.dicReward.Add(pDutyListItem.DutyIndex, pDutyListItem);
			// Set to 1 because exactly one request is sent here; RewardAll sets it to its own
			// number of sends.
			dutyController.RewardAllSendCount = 1;

			QA_Reward.Send(pDutyListItem.DutyIndex);

		}
	}
}
