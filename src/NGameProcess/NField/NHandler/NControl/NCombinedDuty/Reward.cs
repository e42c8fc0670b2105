namespace NGameProcess.NField.NHandler.NControl.NCombinedDuty
{
	using CombinedDutyListItem = NGameObject.NControl.NCombinedDuty.CombinedDutyListItem;

	/// <summary>
	/// Claims the reward of the duty row pressed, which the UI puts in Temp.Key. An unfinished
	/// row only gets a notice; a claimed one nothing.
	/// </summary>
	public class Reward : NBase.NObject.IHandler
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
			CombinedDutyListItem row = UIBase.NComponent.Static.Instance.Temp.Key as CombinedDutyListItem;
			if (null == row || CombinedDutyListItem.EState.Complete == row.State || control.dicReward.ContainsKey(row.DutyIndex))
				return;

			if (CombinedDutyListItem.EState.Normal == row.State)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Duty_IncompleteSerial");
				return;
			}

			control.receivingReward = true;
			control.isRewardAll = false;
			control.dicReward.Add(row.DutyIndex, row);
			// Exactly one reply is expected for a single claim.
			control.RewardAllSendCount = 1;
			Logic.NPerform.NGame.NDuty.QA_Reward.Send(row.DutyIndex);
		}
	}
}
