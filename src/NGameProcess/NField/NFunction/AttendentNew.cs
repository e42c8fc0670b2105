namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Attendent = Logic.NFeature.NProperty.Attendent;

    //====================================
    // 출석부 - 신규 사용자 (필드)
    //====================================
    public static class AttendentNew
    {
        /// <summary>
        /// Opens the new-user attendance popup when the account has received days and its table
        /// row exists. Without force it opens once a login, like the lobby popup; force (the main
        /// interface button) opens it again.
        /// </summary>
        public static void Open(bool force)
        {
            Attendent attendent = Logic.Static.Entity.Account.Attendent;
            if (0 >= attendent.receiveNewUserAttendanceList.Count)
                return;
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceDayAfterDayContainer.Tree.ContainsKey((uint)attendent.AttendanceNewUserTableIndex))
                return;
            if (!force && attendent.IsShownWeek)
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null != field.AttendentNewPopup)
                return;

            field.AttendentNewPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendentNewPopup>.Load(LoadComplete);
        }

        public static void Close()
        {
            Logic.Static.Entity.Account.Attendent.IsShownWeek = true;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.AttendentNewPopup)
                return;

            if (null != field.AttendentNewPopup.Control)
                field.AttendentNewPopup.Control.Disable();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendentNewPopup>.Unload(field.AttendentNewPopup);
            field.AttendentNewPopup = null;
        }

        static void LoadComplete(NGameObject.NObject.NField.NControl.AttendentNewPopup objectControl)
        {
            NGameObject.NControl.AttendentnNewPopup control = objectControl.Control;
            control.Enable(true);
            control.CloseButton.Handler = new NHandler.NControl.NAttendentNewPopup.Close();
            BuildDays(control.Days);
        }

        /// <summary>
        /// Fills the slots with the days of the account's new-user table in day order. Received
        /// days are marked, the last received day is today's; slots beyond the table are hidden.
        /// </summary>
        public static void BuildDays(NGameObject.NControl.NAttendentnNewPopup.AttendentDay[] days)
        {
            AttendentPopup.InitDays(days);

            Attendent attendent = Logic.Static.Entity.Account.Attendent;
            Logic.NTable.NDynamic.AttendanceDayAfterDay table;
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceDayAfterDayContainer.Tree.TryGetValue((uint)attendent.AttendanceNewUserTableIndex, out table))
                return;

            var dayList = table.DayTree.Values.OrderBy(day => day.index).ToList();
            for (int i = 0; i < days.Length; i++)
            {
                days[i].gameObject.SetActive(i < dayList.Count);
                if (i >= dayList.Count)
                    continue;

                var day = dayList[i];
                AttendentPopup.SetDay(days[i], day.index, day.attachType, day.key, day.value, day.hotDay,
                    attendent.receiveNewUserAttendanceList.Contains(day.index), day.index == attendent.lastNewUserAttendanceIndex);
            }
        }
    }
}
