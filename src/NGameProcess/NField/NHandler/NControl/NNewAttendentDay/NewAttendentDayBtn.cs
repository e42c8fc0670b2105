/*
 * Routes taps on the attendance calendar screen to AttendentMonth functions. Unlike the IHandler
 * classes, this IEHandler receives an event group, an event string and an index with each
 * callback. Only OnUp acts: it switches on the group number, and the group's method then matches
 * the string. A group number outside Main and Week_1 to Week_4, including none, falls through the
 * switch and does nothing.
 */
using UnityEngine;


using Swift.Infra;

using Logic;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NDynamic;

using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;

using NBase.NObject;

using System;




namespace NGameProcess.NField.NHandler.NControl.NNewAttendentDay
{
    public class NewAttendentDayBtn : IEHandler
    {
        /// <summary>
        /// The values are compared as ints against EventGroup, so they must equal the group numbers
        /// set on the buttons.
        /// </summary>
        public enum GroupList
        {
            Main= 0,
            Week_1 = 1,
            Week_2 = 2,
            Week_3 = 3,
            Week_4 = 4,
            none = 99
        }

        public void OnDown(int EventGroup, string EventStr , int EventIndex)
        {
        }

        public void OnLongDown(int EventGroup, string EventStr, int EventIndex)
        {
        }

        public void OnHover(int EventGroup, string EventStr, int EventIndex)
        {
        }

        public void OnUp(int EventGroup, string EventStr, int EventIndex)
        {
            switch (EventGroup)
            {
                case (int)GroupList.Main: Btn_Group_Main(EventStr , EventIndex); break;
                case (int)GroupList.Week_1: Btn_Group_Week_1(EventStr, EventIndex); break;
                case (int)GroupList.Week_2: Btn_Group_Week_2(EventStr, EventIndex); break;
                case (int)GroupList.Week_3: Btn_Group_Week_3(EventStr, EventIndex); break;
                case (int)GroupList.Week_4: Btn_Group_Week_4(EventStr, EventIndex); break;
            }
        }

        #region // Btn_Group_Main //
        /// <summary>
        /// Handles Main-group buttons. Every recognized event except Event_Close first closes the
        /// name box, and Event_NameBox does only that. EventIndex is not used here, and an
        /// unmatched string does nothing.
        /// </summary>
        public void Btn_Group_Main(string EventStr, int EventIndex)
        {
            // Closing the whole screen returns at once without touching the name box.
            if (EventStr.Equals("Event_Close"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.NewAttendentDayClose();
                return;
            }

            if (EventStr.Equals("Event_ViewMonth"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.nameBoxClose();
                NGameProcess.NField.NFunction.AttendentMonth.OpenSub();
                return;
            }

            if (EventStr.Equals("Event_Up"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.nameBoxClose();
                NGameProcess.NField.NFunction.AttendentMonth.itemBtnUp();
                return;
            }

            if (EventStr.Equals("Event_Down"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.nameBoxClose();
                NGameProcess.NField.NFunction.AttendentMonth.itemBtnDown();
                return;
            }

            if (EventStr.Equals("Event_NameBox"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.nameBoxClose();
                return;
            }
        }
        #endregion


        #region // Btn_Group_Week_1 //
        /// <summary>
        /// Each week group passes a zero-based week number to selectItem, so Week_1 becomes 0 and
        /// Week_4 becomes 3, with EventIndex passed unchanged. Only Event_Select is handled.
        /// </summary>
        public void Btn_Group_Week_1(string EventStr, int EventIndex)
        {
            if (EventStr.Equals("Event_Select"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.selectItem(0, EventIndex);
                return;
            }
        }
        #endregion

        #region // Btn_Group_Week_2 //
        /// <summary>
        /// Same as week 1, with week number 1.
        /// </summary>
        public void Btn_Group_Week_2(string EventStr, int EventIndex)
        {
            if (EventStr.Equals("Event_Select"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.selectItem(1, EventIndex);
                return;
            }
        }
        #endregion

        #region // Btn_Group_Week_3 //
        /// <summary>
        /// Same as week 1, with week number 2.
        /// </summary>
        public void Btn_Group_Week_3(string EventStr, int EventIndex)
        {
            if (EventStr.Equals("Event_Select"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.selectItem(2, EventIndex);
                return;
            }
        }
        #endregion

        #region // Btn_Group_Week_4 //
        /// <summary>
        /// Same as week 1, with week number 3, the last group handled by the switch.
        /// </summary>
        public void Btn_Group_Week_4(string EventStr, int EventIndex)
        {
            if (EventStr.Equals("Event_Select"))
            {
                NGameProcess.NField.NFunction.AttendentMonth.selectItem(3, EventIndex);
                return;
            }
        }
        #endregion

    }
}
