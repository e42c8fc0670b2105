namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using NewAttendentDayControl = NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay;

    //====================================
    // 출석부 - Month (필드)
    //====================================
    public static class AttendentMonth
    {
        /// <summary>
        /// The month attendance is on when the server gave it a count (subType) and the account's
        /// table row exists.
        /// </summary>
        static bool IsActive()
        {
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType)
                return false;
            return Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.ContainsKey((uint)Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex);
        }

        /// <summary>
        /// Opens the month board once a login; force opens it again.
        /// </summary>
        public static void Open(bool force)
        {
            if (!force && Logic.Static.Entity.Account.Attendent.IsShownMonth)
                return;
            OpenSub();
        }

        /// <summary>
        /// Opens the month board without the once-a-login check (from the newer board's month
        /// button).
        /// </summary>
        public static void OpenSub()
        {
            if (!IsActive())
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null != field.AttendentnMonthPopup)
                return;

            field.AttendentnMonthPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendentnMonthPopup>.Load(LoadComplete);
        }

        public static void Close()
        {
            Logic.Static.Entity.Account.Attendent.IsShownMonth = true;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.AttendentnMonthPopup)
                return;

            if (null != field.AttendentnMonthPopup.Control)
                field.AttendentnMonthPopup.Control.Disable();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendentnMonthPopup>.Unload(field.AttendentnMonthPopup);
            field.AttendentnMonthPopup = null;
        }

        static void LoadComplete(NGameObject.NObject.NField.NControl.AttendentnMonthPopup objectControl)
        {
            NGameObject.NControl.AttendentnMonthPopup control = objectControl.Control;
            control.Enable(true);
            control.Title02.SetText(MonthTitle());
            control.CloseButton.Handler = new NHandler.NControl.NAttendentnMonthPopup.Close();
            BuildDays(control.Days);
        }

        internal static string MonthTitle()
        {
            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendanceNormalPopup_MonthTitle");
            return string.Format(message, Swift.Infra.Clock.Static.ServerTime.LocalTime().Month);
        }

        /// <summary>
        /// Opens the newer month board once a login; force opens it again.
        /// </summary>
        public static void NewOpen(bool force)
        {
            if (!IsActive())
                return;
            if (!force && Logic.Static.Entity.Account.Attendent.IsShownMonth)
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null != field.NewAttendentDay)
                return;

            field.NewAttendentDay = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewAttendentDay>.Load(NewAttendentDayLoadComplete);
        }

        static void NewAttendentDayLoadComplete(NGameObject.NObject.NField.NControl.NewAttendentDay objectControl)
        {
            NewAttendentDayControl control = objectControl.Control;
            control.Enable(true);
            control.init(new NHandler.NControl.NNewAttendentDay.NewAttendentDayBtn());
            NewAttendentBuildDays(control);
        }

        /// <summary>
        /// Shares the shown flag with Close, so closing either board ends the automatic opening
        /// for this login.
        /// </summary>
        public static void NewAttendentDayClose()
        {
            Logic.Static.Entity.Account.Attendent.IsShownMonth = true;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.NewAttendentDay)
                return;

            if (null != field.NewAttendentDay.Control)
                field.NewAttendentDay.Control.Disable();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewAttendentDay>.Unload(field.NewAttendentDay);
            field.NewAttendentDay = null;
        }

        public static void NewAttendentBuildDays(NewAttendentDayControl control)
        {
            control.Title.SetText(MonthTitle());
            BuildDays(control.Days);
        }

        /// <summary>
        /// Fills the slots with the days of the account's month table in day order. The count the
        /// server gave (subType) is the number of days attended, the last of them today's; slots
        /// beyond the table are hidden.
        /// </summary>
        public static void BuildDays(NGameObject.NControl.NAttendentNormalPopup.AttendentDay[] days)
        {
            AttendentPopup.InitDays(days);

            Logic.NTable.NDynamic.AttendanceMonth table;
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Tree.TryGetValue((uint)Logic.Static.Entity.Account.Attendent.AttendanceMonthTableIndex, out table))
                return;

            int count = Logic.Static.Entity.Account.TimeRecord.AttendanceMonth.subType;
            var dayList = table.DayTree.Values.OrderBy(day => day.index).ToList();
            for (int i = 0; i < days.Length; i++)
            {
                days[i].gameObject.SetActive(i < dayList.Count);
                if (i >= dayList.Count)
                    continue;

                var day = dayList[i];
                AttendentPopup.SetDay(days[i], day.index, day.attachType, day.key, day.value, day.hotDay, day.index <= count, day.index == count);
            }
        }

        //===========================================================
        // The newer board's buttons; each does nothing while the board is not open.
        // itemBtnUp moves the board down and itemBtnDown up, as in the lobby.
        public static void itemBtnUp()
        {
            NewAttendentDayControl control = GetNewAttendentDay();
            if (null != control)
                control.BtnDown();
        }

        public static void itemBtnDown()
        {
            NewAttendentDayControl control = GetNewAttendentDay();
            if (null != control)
                control.BtnUp();
        }

        public static void selectItem(int eventGroup, int eventIndex)
        {
            NewAttendentDayControl control = GetNewAttendentDay();
            if (null != control)
                control.selectItem(eventGroup, eventIndex);
        }

        public static void nameBoxClose()
        {
            NewAttendentDayControl control = GetNewAttendentDay();
            if (null != control)
                control.nameBoxClose();
        }

        static NewAttendentDayControl GetNewAttendentDay()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.NewAttendentDay)
                return null;
            return field.NewAttendentDay.Control;
        }
    }
}
