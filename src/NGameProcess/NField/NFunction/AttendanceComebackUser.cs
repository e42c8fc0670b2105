namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;

    //====================================
    // 출석부 - 복귀 유저 (필드)
    //====================================
    public static class AttendanceComebackUser
    {
        /// <summary>
        /// Opens the comeback-user attendance popup while the event is on (subType above zero)
        /// and the account's table row exists. Without force it opens once a login; force opens it
        /// again.
        /// </summary>
        public static void Open(bool force)
        {
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceComebackUser.subType)
                return;
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Tree.ContainsKey((uint)Logic.Static.Entity.Account.Attendent.AttendanceComebackUserTableIndex))
                return;
            if (!force && Logic.Static.Entity.Account.Attendent.IsShowComebackUser)
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null != field.AttendanceComebackUserPopup)
                return;

            field.AttendanceComebackUserPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendanceComebackUserPopup>.Load(LoadComplete);
        }

        public static void Close()
        {
            Logic.Static.Entity.Account.Attendent.IsShowComebackUser = true;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.AttendanceComebackUserPopup)
                return;

            if (null != field.AttendanceComebackUserPopup.Control)
                field.AttendanceComebackUserPopup.Control.Disable();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendanceComebackUserPopup>.Unload(field.AttendanceComebackUserPopup);
            field.AttendanceComebackUserPopup = null;
        }

        /// <summary>
        /// The receive period runs from the comeback start for the configured number of days.
        /// </summary>
        static void LoadComplete(NGameObject.NObject.NField.NControl.AttendanceComebackUserPopup objectControl)
        {
            NGameObject.NControl.AttendanceComebackUserPopup control = objectControl.Control;
            control.Enable(true);
            control.ReceivePeriod.SetText(ReceivePeriod());
            control.CloseButton.Handler = new NHandler.NControl.NAttendanceComebackUserPopup.Close();
            BuildDays(control.Days);
        }

        internal static string ReceivePeriod()
        {
            System.DateTime startTime = Logic.Static.Entity.Account.Attendent.StartComebackUserTime;
            System.DateTime endTime = startTime.AddDays(Logic.NConfig.Static.NLogic.Attendance.ComebackUserDurationTime);
            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendanceComebackUserPopup_ReceivePeriod");
            return string.Format(message, startTime.Month, startTime.Day, endTime.Month, endTime.Day);
        }

        /// <summary>
        /// Fills the slots with the days of the account's comeback table in day order. The count
        /// the server gave (subType) is the number of days attended, the last of them today's;
        /// slots beyond the table are hidden.
        /// </summary>
        public static void BuildDays(NGameObject.NControl.NAttendanceComebackUserPopup.AttendanceDay[] days)
        {
            AttendentPopup.InitDays(days);

            Logic.NTable.NDynamic.AttendanceComebackUser table;
            if (!Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Tree.TryGetValue((uint)Logic.Static.Entity.Account.Attendent.AttendanceComebackUserTableIndex, out table))
                return;

            int count = Logic.Static.Entity.Account.TimeRecord.AttendanceComebackUser.subType;
            var dayList = table.DayTree.Values.OrderBy(day => day.index).ToList();
            for (int i = 0; i < days.Length; i++)
            {
                days[i].gameObject.SetActive(i < dayList.Count);
                if (i >= dayList.Count)
                    continue;

                var day = dayList[i];
                AttendentPopup.SetDay(days[i], day.index, day.attachType, day.key, day.value, false, day.index <= count, day.index == count);
            }
        }
    }
}
