namespace NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent
{
	using EType = NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType;

	/// <summary>
	/// Attendance view of the combined duty popup: one tab per attendance kind, each showing its
	/// board inside the view. The boards are filled by the field's attendance functions.
	/// </summary>
	public static class Attendance
	{
		/// <summary>
		/// The view of the open popup, or null while no popup is open.
		/// </summary>
		private static NGameObject.NControl.NCombinedDuty.NEvent.Attendance GetControl()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.CombinedDutyPopup || null == field.CombinedDutyPopup.Control)
				return null;
			return field.CombinedDutyPopup.Control.Event.Attendance;
		}

		/// <summary>
		/// Selects the tab of the type and shows its board alone.
		/// </summary>
		public static void ChangeTab(EType type)
		{
			NGameObject.NControl.NCombinedDuty.NEvent.Attendance attendance = GetControl();
			if (null == attendance)
				return;

			foreach (UIBase.NComponent.NList.ListItem listItem in attendance.List.ListItem)
			{
				var tab = listItem.Item as NGameObject.NControl.NCombinedDuty.NEvent.NAttendance.TabListItem;
				if (null == tab)
					continue;
				tab.ActiveText.gameObject.SetActive(tab.Type == type);
				tab.BasicText.gameObject.SetActive(tab.Type != type);
			}

			attendance.Popup.gameObject.SetActive(EType.Normal == type);
			attendance.SemesterPopup.gameObject.SetActive(EType.Semester == type);
			attendance.ComebackUserPopup.gameObject.SetActive(EType.CombackUser == type);
			attendance.WelcomeRewardPopup.gameObject.SetActive(EType.WelcomeReward == type);
			if (EType.Month == type)
				attendance.MonthPopup.gameObject.SetActive(true);
			else
				Month.Close();
		}

		public static class Normal
		{
			public static void Initialize()
			{
				AttendentNew.BuildDays(GetControl().Popup.Days);
			}
		}

		public static class Month
		{
			public static void Initialize()
			{
				NGameObject.NControl.AttendentnMonthPopup popup = GetControl().MonthPopup;
				popup.Title02.SetText(AttendentMonth.MonthTitle());
				AttendentMonth.BuildDays(popup.Days);
			}

			/// <summary>
			/// Hides the month board, the newer one as well.
			/// </summary>
			public static void Close()
			{
				NGameObject.NControl.NCombinedDuty.NEvent.Attendance attendance = GetControl();
				if (null == attendance)
					return;
				attendance.MonthPopup.gameObject.SetActive(false);
				attendance.NewMonthPopup.SetActive(false);
			}
		}

		public static class Semester
		{
			public static void Initialize()
			{
				AttendanceNewSemester.BuildDays(GetControl().SemesterPopup.Days);
			}
		}

		public static class ComebackUser
		{
			public static void Initialize()
			{
				NGameObject.NControl.AttendanceComebackUserPopup popup = GetControl().ComebackUserPopup;
				popup.ReceivePeriod.SetText(AttendanceComebackUser.ReceivePeriod());
				AttendanceComebackUser.BuildDays(popup.Days);
			}
		}

		/// <summary>
		/// The welcome reward board: its left button claims the reward due now; once the account
		/// has no reward due, the left side shows as complete.
		/// </summary>
		public static class WelcomeReward
		{
			public static void Initialize(int eventIndex)
			{
				NGameObject.NControl.AttendanceWelcomeRewardPopup popup = GetControl().WelcomeRewardPopup;
				Logic.NTable.NFlyweight.NEvent.WelcomeReward.Flyweight.RewardElement reward = NGameProcess.NStatic.NFunction.WelcomeReward.GetReward();
				if (null != reward)
					popup.ConfirmLeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NCombinedDuty.NEvent.NAttendance.WelcomeRewardConfirm(eventIndex, reward.offset);
				SetClaimed(popup, null == reward);
			}

			/// <summary>
			/// The server granted the reward.
			/// </summary>
			public static void OnWelcomeReward(int rewardOffset)
			{
				NGameObject.NControl.NCombinedDuty.NEvent.Attendance attendance = GetControl();
				if (null == attendance)
					return;
				SetClaimed(attendance.WelcomeRewardPopup, true);
			}

			private static void SetClaimed(NGameObject.NControl.AttendanceWelcomeRewardPopup popup, bool claimed)
			{
				popup.ConfirmLeftButton.gameObject.SetActive(!claimed);
				popup.Complete_Left.SetActive(claimed);
			}
		}
	}
}
