namespace NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent
{
	/// <summary>
	/// Festival view of the combined duty popup: one tab per festival day and the task list of the
	/// selected day, with the whole festival's progress below.
	/// </summary>
	public static class Festival
	{
		// The day shown; days start at 1.
		private static int selectDays = 1;

		/// <summary>
		/// Selects a day tab and shows its tasks.
		/// </summary>
		public static void ChangeTab(int days)
		{
			selectDays = days;

			NGameObject.NControl.NCombinedDuty.NEvent.Festival festival = GetControl();
			if (null == festival)
				return;

			foreach (UIBase.NComponent.NList.ListItem listItem in festival.TabList.ListItem)
			{
				var tab = listItem.Item as NGameObject.NControl.NCombinedDuty.NEvent.NFestival.FestivalTabListItem;
				if (null == tab)
					continue;
				bool select = (tab.Days == days);
				tab.ActiveText.gameObject.SetActive(select);
				tab.BasicText.gameObject.SetActive(!select);
			}

			UpdateTaskList();
		}

		/// <summary>
		/// Rebuilds the selected day's task list and the festival progress. Runs after every duty
		/// update, so it does nothing while the festival view is not open.
		/// </summary>
		public static void UpdateTaskList()
		{
			NGameObject.NControl.NCombinedDuty.NEvent.Festival festival = GetControl();
			if (null == festival || null == festival.Flyweight || false == festival.gameObject.activeInHierarchy)
				return;

			ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

			festival.TaskList.RemoveAll();
			System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> tasks;
			if (festival.Flyweight.DaysTaskTree.TryGetValue(selectDays, out tasks))
			{
				foreach (Logic.NTable.NFlyweight.NDuty.Task.Flyweight task in tasks.Values)
				{
					var item = festival.TaskList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NCombinedDuty.CombinedDutyListItem;
					if (null == item)
						continue;

					int max = task.Passive.Count.Value;
					int count = GetCount(task);
					item.description.SetText(language.GetMessage(task.Description.Value), false);
					item.progressFinish = (count >= max);
					item.progress.value = (0 < max) ? (float)count / max : 1f;
					item.progressText.text = string.Format("{0}/{1}", count, max);
					item.progressBarRunImage.gameObject.SetActive(!item.progressFinish);
					item.progressBarFinishImage.gameObject.SetActive(item.progressFinish);
				}
			}
			festival.TaskList.Sort();

			// The whole festival counts the tasks finished on every day.
			int complete = 0;
			foreach (var pair in festival.Flyweight.DaysTaskTree)
			{
				foreach (Logic.NTable.NFlyweight.NDuty.Task.Flyweight task in pair.Value.Values)
				{
					if (GetCount(task) >= task.Passive.Count.Value)
						complete++;
				}
			}
			int total = festival.Flyweight.TotalTaskCount;
			bool finish = (0 < total && complete >= total);
			festival.ProgressSlider.value = (0 < total) ? (float)complete / total : 0f;
			festival.ProgressText.SetText(string.Format("{0}/{1}", complete, total), false);
			festival.ProgressRunImage.gameObject.SetActive(!finish);
			festival.ProgressFinishImage.gameObject.SetActive(finish);
		}

		// A task in the history is finished; an active one counts its progress; others have none.
		private static int GetCount(Logic.NTable.NFlyweight.NDuty.Task.Flyweight task)
		{
			Logic.NFeature.NProperty.Duty duty = Logic.Static.Entity.User.Property.Duty;
			if (duty.FestivalHistoryTree.ContainsKey((int)task.Index.Value))
				return task.Passive.Count.Value;

			Logic.NFeature.NProperty.Duty.Task active;
			if (duty.FestivalTaskTree.TryGetValue((int)task.Duty.Index.Value, out active) && active.TaskFlyweight == task)
				return active.PassiveCount;

			return 0;
		}

		private static NGameObject.NControl.NCombinedDuty.NEvent.Festival GetControl()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.CombinedDutyPopup || null == field.CombinedDutyPopup.Control)
				return null;
			return field.CombinedDutyPopup.Control.Event.Festival;
		}
	}
}
