namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;

    //====================================
    // 출석부 - 신학기 (필드)
    //====================================
    public static class AttendanceNewSemester
    {
        /// <summary>
        /// Opens the new-semester attendance popup while the event is on (subType above zero) and
        /// a table is not expired. Without force it opens once a login; force opens it again.
        /// </summary>
        public static void Open(bool force)
        {
            if (0 >= Logic.Static.Entity.Account.TimeRecord.AttendanceNewSemester.subType)
                return;
            if (null == Logic.NTable.NDynamic.Static.Instance.AttendanceNewSemesterContainer.RemainFlyweight)
                return;
            if (!force && Logic.Static.Entity.Account.Attendent.IsShowNewSemester)
                return;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null != field.AttendanceNewSemesterPopup)
                return;

            field.AttendanceNewSemesterPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendanceNewSemesterPopup>.Load(LoadComplete);
        }

        public static void Close()
        {
            Logic.Static.Entity.Account.Attendent.IsShowNewSemester = true;

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.AttendanceNewSemesterPopup)
                return;

            if (null != field.AttendanceNewSemesterPopup.Control)
                field.AttendanceNewSemesterPopup.Control.Disable();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AttendanceNewSemesterPopup>.Unload(field.AttendanceNewSemesterPopup);
            field.AttendanceNewSemesterPopup = null;
        }

        static void LoadComplete(NGameObject.NObject.NField.NControl.AttendanceNewSemesterPopup objectControl)
        {
            NGameObject.NControl.AttendanceNewSemesterPopup control = objectControl.Control;
            control.Enable(true);
            control.CloseButton.Handler = new NHandler.NControl.NAttendanceNewSemesterPopup.Close();
            BuildDays(control.Days);
        }

        /// <summary>
        /// Fills the slots with the days of the first table not expired, in day order. The count
        /// the server gave (subType) is the number of days attended, the last of them today's;
        /// slots beyond the table are hidden.
        /// </summary>
        public static void BuildDays(NGameObject.NControl.NAttendentnNewPopup.AttendentDay[] days)
        {
            AttendentPopup.InitDays(days);

            Logic.NTable.NDynamic.AttendanceNewSemester table = Logic.NTable.NDynamic.Static.Instance.AttendanceNewSemesterContainer.RemainFlyweight;
            if (null == table)
                return;

            int count = Logic.Static.Entity.Account.TimeRecord.AttendanceNewSemester.subType;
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
