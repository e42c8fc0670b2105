namespace NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent
{
	using System.Collections.Generic;
	using Task = Logic.NFeature.NProperty.EventDuty.Task;
	using TabType = NGameObject.NControl.NDuty.EventSerial.TabType;
	using DutyListItem = NGameObject.NControl.NDuty.DutyListItem;

	/// <summary>
	/// Event serial view of the combined duty popup. It shows the same tasks and rows as the duty
	/// window's event serial tab (NFunction.EventSerial); type 7 tasks and tasks outside their
	/// time window are never shown.
	/// </summary>
	public static class EventSerial
	{
		private static IEnumerable<Task> ShownTasks()
		{
			System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			foreach (Task task in Logic.Static.Entity.Account.EventDuty.TaskTree.Values)
			{
				Logic.NTable.NDynamic.EventDuty flyweight = task.Flyweight;
				if (null == flyweight || 7 == flyweight.Type)
					continue;
				if (now < flyweight.StartTime || now > flyweight.EndTime)
					continue;
				yield return task;
			}
		}

		/// <summary>
		/// True while the tab has a task to show now.
		/// </summary>
		public static bool CheckTab(TabType tabType)
		{
			foreach (Task task in ShownTasks())
			{
				if (task.Flyweight.TabOrder == (int)tabType)
					return true;
			}
			return false;
		}

		/// <summary>
		/// True while a shown task reached its target and its reward was not received.
		/// </summary>
		public static bool CheckReward()
		{
			foreach (Task task in ShownTasks())
			{
				if (!task.Received && task.Count >= task.Flyweight.TargetCount)
					return true;
			}
			return false;
		}

		public static void RefreshTab()
		{
			NGameObject.NControl.CombinedDutyPopup control = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
			NGameProcess.NField.NFunction.EventSerial.RefreshTab(control.Event.EventSerial, control.EventGetAllButton);
		}

		/// <summary>
		/// The reward marks of the popup's tabs follow the tasks.
		/// </summary>
		public static void RefreshTabNewMark()
		{
			CombinedDuty.UpdateRewardMark();
		}

		/// <summary>
		/// Asks the reward of the row whose button was pressed (Temp); an unfinished row only
		/// gets a notice, a received one nothing.
		/// </summary>
		public static void SendReward()
		{
			UIBase.NComponent.CUIButton button = UIBase.NComponent.Static.Instance.Temp;
			if (null == button)
				return;

			DutyListItem dutyItem = button.GetComponentInParent<DutyListItem>();
			if (null == dutyItem || !Logic.Static.Entity.Account.EventDuty.TaskTree.ContainsKey(dutyItem.DutyIndex))
				return;

			if (DutyListItem.EState.Normal == dutyItem.State)
			{
				NUI.SystemMessage.Notify("Duty_IncompleteSerial");
				return;
			}
			if (DutyListItem.EState.Complete == dutyItem.State)
				return;

			NGameObject.NControl.CombinedDutyPopup control = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
			control.receivingReward = true;
			control.isRewardAll = false;
			control.RewardAllSendCount = 1;
			Logic.NPerform.NGame.NDuty.QA_EventReward.Send(dutyItem.DutyIndex);
		}

		/// <summary>
		/// Asks the rewards of every rewardable row of the selected tab, daily and received tasks excepted.
		/// </summary>
		public static void SendRewardAll()
		{
			NGameObject.NControl.CombinedDutyPopup control = NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control;
			NGameObject.NControl.NDuty.EventSerial eventSerial = control.Event.EventSerial;

			int count = 0;
			foreach (UIBase.NComponent.NList.ListItem listItem in eventSerial.UIList.ListItem)
			{
				DutyListItem dutyItem = listItem.Item as DutyListItem;
				Task task;
				if (null == dutyItem || DutyListItem.EState.Reward != dutyItem.State)
					continue;
				if (!Logic.Static.Entity.Account.EventDuty.TaskTree.TryGetValue(dutyItem.DutyIndex, out task) || task.Received || task.Flyweight.Daily)
					continue;
				Logic.NPerform.NGame.NDuty.QA_EventReward.Send(dutyItem.DutyIndex);
				count++;
			}

			if (0 == count)
			{
				NUI.SystemMessage.Notify("EventDuty_Incomplete");
				return;
			}

			control.receivingReward = true;
			control.isRewardAll = true;
			control.RewardAllSendCount = count;
			control.EventGetAllButton.Active.SetActive(false);
			control.EventGetAllButton.Basic.SetActive(true);
		}
	}
}
