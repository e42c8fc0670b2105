/*
 * Builds and drives the attendance section of the combined duty popup's event view as one
 * IStrategy. Initialize hides the attendance panel, then adds one tab for each attendance kind
 * whose account and table conditions hold, in the order new user, month, semester, comeback user,
 * welcome reward, initializing that kind's panel, and finally sorts the tab list. Show reveals the
 * panel and switches to the first tab of the sorted list; Hide hides it again and closes the month
 * panel. HideMenu asks the same predicates Initialize uses for the first four kinds.
 */
namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent
{
	public class Attendance : IStrategy
	{
		public Attendance()
		{
		}

		/// <summary>
		/// Numeric identifier of this strategy; each strategy class in this namespace returns a
		/// different constant.
		/// </summary>
		public int EType
		{
			get
			{
				return 1;
			}
		}

		public string TitleLanguageCode
		{
			get
			{
				return "보상 이벤트";
			}
		}

		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// All tabs live in the Attendance list of this shared event control, which Show and
			// Hide also reach through the same field object.
			NGameObject.NControl.NCombinedDuty.NEvent.Event @event = field.CombinedDutyPopup.Control.Event;
			((UnityEngine.Component)@event.Attendance).gameObject.SetActive(false);
			ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
			if (IsNewUserActive())
			{
				AddTab(@event, NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.Normal, language.GetMessage("AttendanceNormal_UITabLanguage"));
				NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.Normal.Initialize();
			}
			if (IsMonthActive())
			{
				// The month tab's title is a localized format string filled with the server-local
				// month number, so in March the argument passed is 3.
				string monthFormat = language.GetMessage("AttendanceNormalPopup_MonthTitle");
				string monthTitle = string.Format(monthFormat, Swift.Infra.Clock.Static.ServerTime.LocalTime().Month);
				AddTab(@event, NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.Month, monthTitle);
				NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.Month.Initialize();
			}
			if (IsSemesterActive())
			{
				AddTab(@event, NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.Semester, language.GetMessage("AttendanceSemester_UITabLanguage"));
				NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.Semester.Initialize();
			}
			if (IsComebackUserActive())
			{
				AddTab(@event, NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.CombackUser, language.GetMessage("AttendanceComebackUser_UITabLanguage"));
				NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.ComebackUser.Initialize();
			}
			Logic.NTable.NFlyweight.NEvent.WelcomeReward.Flyweight welcomeReward = NGameProcess.NStatic.NFunction.WelcomeReward.GetActive();
			if (welcomeReward != null)
			{
				AddTab(@event, NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.WelcomeReward, language.GetMessage("AttendanceWelcomeReward_UITabLanguage"));
				// Welcome reward is the only kind whose initialization takes an argument: the
				// index of the active reward entry, read through Value.
				NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.WelcomeReward.Initialize(welcomeReward.Index.Value);
			}
			// Sorting after every tab has been added fixes the order Show relies on when it picks
			// the first item.
			@event.Attendance.List.Sort();
		}

		public void Release()
		{
		}

		public void Show()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NCombinedDuty.NEvent.Event @event = field.CombinedDutyPopup.Control.Event;
			((UnityEngine.Component)@event.Attendance).gameObject.SetActive(true);
			// Only the first item is used because the loop breaks after one pass, so ChangeTab
			// opens the first tab of the sorted list; with an empty list no tab is selected.
			foreach (UIBase.NComponent.NList.ListItem listItem in @event.Attendance.List.ListItem)
			{
				NGameObject.NControl.NCombinedDuty.NEvent.NAttendance.TabListItem tabListItem = listItem.Item as NGameObject.NControl.NCombinedDuty.NEvent.NAttendance.TabListItem;
				NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.ChangeTab(tabListItem.Type);
				break;
			}
		}

		public void Hide()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NCombinedDuty.NEvent.Event @event = field.CombinedDutyPopup.Control.Event;
			((UnityEngine.Component)@event.Attendance).gameObject.SetActive(false);
			// Only the month panel is closed explicitly on hide; no other attendance kind is
			// closed here.
			NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.Month.Close();
		}

		/// <summary>
		/// Always reports no pending reward for this strategy.
		/// </summary>
		public bool CheckReward()
		{
			return false;
		}

		/// <summary>
		/// Returns true, hiding the menu, only when none of the four checks below passes; the
		/// welcome reward tab is not consulted here.
		/// </summary>
		public bool HideMenu()
		{
			if (IsNewUserActive())
			{
				return false;
			}
			if (IsMonthActive())
			{
				return false;
			}
			if (IsSemesterActive())
			{
				return false;
			}
			if (IsComebackUserActive())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends a tab item, tags it with its kind, wires its button to a SelectTab handler for
		/// that kind and puts the same text on both its active and basic labels. The cast result is
		/// used without a null check, so the list must produce TabListItem items.
		/// </summary>
		private static void AddTab(NGameObject.NControl.NCombinedDuty.NEvent.Event @event, NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType type, string text)
		{
			NGameObject.NControl.NCombinedDuty.NEvent.NAttendance.TabListItem tabListItem = @event.Attendance.List.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NCombinedDuty.NEvent.NAttendance.TabListItem;
			tabListItem.Type = type;
			tabListItem.Button.Handler = new NGameProcess.NField.NHandler.NControl.NCombinedDuty.NEvent.NAttendance.SelectTab(type);
			tabListItem.ActiveText.SetText(text, false);
			tabListItem.BasicText.SetText(text, false);
		}

		private static bool IsNewUserActive()
		{
			System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			System.TimeSpan elapsed = currentTime - Logic.Static.Entity.Account.Attendent.StartAttendanceTime;
			// Only whole days count: with a limit of 7, a start 6 days 23 hours ago gives Days 6
			// and stays active, while 7 days gives 7 and ends it. The account must also hold
			// new-user entries, and the table must contain its new-user index.
			return Logic.NConfig.Static.NLogic.Attendance.NewUserLimitDay > elapsed.Days
				&& 0 < Logic.Static.Entity.Account.Attendent.receiveNewUserAttendanceList.Count
				&& Logic.NTable.NDynamic.Static.Instance.AttendanceDayAfterDayContainer.Tree.ContainsKey((uint)Logic.Static.Entity.Account.Attendent.AttendanceNewUserTableIndex);
		}

		private static bool IsMonthActive()
		{
			// Active when the account has a month record with a non-zero sub type and the month
			// table is not empty.
			return Logic.Static.Entity.Account.TimeRecord.AttendanceMonth != null
				&& Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType != 0
				&& 0 < Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.Count;
		}

		private static bool IsSemesterActive()
		{
			// Like the month check, but requires a remaining semester table entry rather than a
			// non-empty table.
			return Logic.Static.Entity.Account.TimeRecord.AttendanceNewSemester != null
				&& Logic.Static.Entity.Account.TimeRecord.AttendanceNewSemester.subType != 0
				&& Logic.NTable.NDynamic.Static.Instance.AttendanceNewSemesterContainer.RemainFlyweight != null;
		}

		private static bool IsComebackUserActive()
		{
			// Unlike the other checks, the comeback record's sub type must be exactly 2, not just
			// non-zero.
			return Logic.Static.Entity.Account.TimeRecord.ComebackUser != null
				&& Logic.Static.Entity.Account.TimeRecord.ComebackUser.subType == 2;
		}
	}
}
