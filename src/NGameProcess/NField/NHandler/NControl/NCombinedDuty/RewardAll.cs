/*
 * The claim-all button of the duty popup sends one reward request per row that is in reward state
 * and not already pending. With none sent, it shows the incomplete notice; otherwise it flags the
 * popup as receiving and stores the count.
 */
namespace NGameProcess.NField.NHandler.NControl.NCombinedDuty
{
	using CombinedDutyListItem = NGameObject.NControl.NCombinedDuty.CombinedDutyListItem;

	/// <summary>
	/// Claims every rewardable row of the shown duty list, one request per row.
	/// </summary>
	public class RewardAll : NBase.NObject.IHandler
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
			NGameObject.NControl.CombinedDutyPopup control = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
			int count = 0;
			foreach (CombinedDutyListItem row in control.UITaskList)
			{
				// Rows already in dicReward are skipped; with three reward rows and one pending,
				// two requests go out and the count is 2.
				if (CombinedDutyListItem.EState.Reward != row.State || control.dicReward.ContainsKey(row.DutyIndex))
					continue;
				control.dicReward.Add(row.DutyIndex, row);
				Logic.NPerform.NGame.NDuty.QA_Reward.Send(row.DutyIndex);
				count++;
			}

			if (0 == count)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Duty_IncompleteSerial");
				return;
			}

			control.receivingReward = true;
			control.isRewardAll = true;
			control.RewardAllSendCount = count;
		}
	}
}
