/*
 * Claims every available reward in the duty window's current tab at once. It walks the daily or
 * serial task tree of the user's duty property together with the tab's UI rows. Each row in the
 * Reward state is recorded in dicReward and triggers one QA_Reward request. The number of requests
 * sent is stored in RewardAllSendCount, and the claim-all button is switched to its basic look.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl.NDuty;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NDuty;

namespace NGameProcess.NField.NHandler.NControl.NDuty
{
	class RewardAll : IHandler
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
			NGameObject.NControl.Duty dutyController = NGameObject.NObject.Static.Instance.Field.Duty.Control;

			Logic.NFeature.NProperty.Duty dutyProperty = Logic.Static.Entity.User.Property.Duty;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			int listIndex = 0;
			int rowIndex = 0;
			bool IsReceivable = false;

			// Both flags are set before any row is inspected, whichever branch runs.
			dutyController.receivingReward = true;
			dutyController.isRewardAll = true;

			// Any type other than Daily takes the serial branch.
			if (field.Duty.Control.Type == NGameObject.NControl.Duty.EType.Daily)
			{
				foreach(KeyValuePair<int, Logic.NFeature.NProperty.Duty.Task> taskData in dutyProperty.DailyTaskTree)
				{
					// UITaskList needs at least as many rows as the tree has entries.
					Logic.NFeature.NProperty.Duty.Task pDutyTask = taskData.Value;
					// Tree entries and UI rows are paired by position; rowIndex grows on every row,
					// while listIndex only grows on claimed rows.
					DutyListItem pDutyListItem = dutyController.DailyTask.UITaskList[rowIndex++];

					if (pDutyListItem.State != DutyListItem.EState.Reward)
					{
						continue;
					}


					IsReceivable = true;
					dutyController.dicReward.Add(pDutyListItem.DutyIndex, pDutyListItem);
					QA_Reward.Send(pDutyListItem.DutyIndex);

					listIndex++;

				}

				// No row in the Reward state means nothing was sent, so only a notice is shown.
				if (IsReceivable == false)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Duty_IncompleteDaily");
				}
				else
				{
					// After at least one claim, the list's scroll view position and clip offset
					// are reset to the origin values stored on the controller.
					dutyController.DailyTask.UIList.ScrollView.transform.localPosition = dutyController.originScrollLocalPosition;
					dutyController.DailyTask.UIList.ScrollView.panel.clipOffset = dutyController.originClipOffset;
				}
			}
			else
			{
				foreach(KeyValuePair<int, Logic.NFeature.NProperty.Duty.Task> taskData in dutyProperty.SerialTaskTree)
				{
					Logic.NFeature.NProperty.Duty.Task pDutyTask = taskData.Value;
					DutyListItem pDutyListItem = dutyController.SerialTask.UITaskList[rowIndex++];

					if (pDutyListItem.State != DutyListItem.EState.Reward)
					{
						continue;
					}


					IsReceivable = true;
					dutyController.dicReward.Add(pDutyListItem.DutyIndex, pDutyListItem);
					QA_Reward.Send(pDutyListItem.DutyIndex);

					listIndex++;
				}

				if (IsReceivable == false)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Duty_IncompleteSerial");
				}
				else
				{
					dutyController.SerialTask.UIList.ScrollView.transform.localPosition = dutyController.originScrollLocalPosition;
					dutyController.SerialTask.UIList.ScrollView.panel.clipOffset = dutyController.originClipOffset;
				}
			}

			// Example: four tasks with rows 2 and 4 in the Reward state send two requests, so the
			// count is 2; with none, it is 0.
			field.Duty.Control.RewardAllSendCount = listIndex;
			// The button switches to its basic look whether or not anything was claimed.
			field.Duty.Control.BtnRewardAll.Active.SetActive(false);
			field.Duty.Control.BtnRewardAll.Basic.SetActive(true);

		}
	}
}
