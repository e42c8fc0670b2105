/*
 * Routes releases from the monthly attendance popup's buttons to AttendentMonthPopup functions,
 * chosen by event group and event string. OnUp maps the group number onto GroupList and calls one
 * Btn_Group method. The main group handles closing, viewing the month, paging up and down, and the
 * name box. Each week group turns an Event_Select release into a selectItem call that takes a week
 * number from 0 to 3 and the button's index. Down, long-press and hover events are ignored.
 */
using System;
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NAttendanceMonthPopup{

    public class NewAttendentDayBtn : IEHandler
    {
        /// <summary>
        /// These are the group numbers the buttons send: Main is 0 and Week_1 to Week_4 are 1 to 4,
        /// while none is 99 and has no case in OnUp.
        /// </summary>
        public enum GroupList {
            Main,
            Week_1,
            Week_2,
            Week_3,
            Week_4,
            none = 99
        }

        public void OnDown( int EventGroup, string EventStr, int EventIndex )
        {

        }

        public void OnLongDown( int EventGroup, string EventStr, int EventIndex )
        {

        }

        public void OnHover( int EventGroup, string EventStr, int EventIndex )
        {

        }

        public void OnUp( int EventGroup, string EventStr, int EventIndex )
        {
            // Group numbers outside 0 to 4, none included, match no case and do nothing.
            switch( EventGroup ){
                case (int)GroupList.Main:
                {
                    Btn_Group_Main( EventStr, EventIndex );
                    break;
                }
                case (int)GroupList.Week_1:
                {
                    Btn_Group_Week_1( EventStr, EventIndex );
                    break;
                }
                case (int)GroupList.Week_2:
                {
                    Btn_Group_Week_2( EventStr, EventIndex );
                    break;
                }
                case (int)GroupList.Week_3:
                {
                    Btn_Group_Week_3( EventStr, EventIndex );
                    break;
                }
                case (int)GroupList.Week_4:
                {
                    Btn_Group_Week_4( EventStr, EventIndex );
                    break;
                }
            }
        }

        /// <summary>
        /// EventStr is compared exactly and case-sensitively, so an unknown string does nothing. It
        /// must not be null, since Equals is called on it.
        /// </summary>
        public void Btn_Group_Main( string EventStr, int EventIndex )
        {
            if (EventStr.Equals("Event_Close")) // 창끄기
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.NewClose();
            } else if (EventStr.Equals("Event_ViewMonth")) // 달보기
            {
                // Every action except Event_Close shuts the name box first, so viewing the month
                // or paging never leaves it open.
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.nameBoxClose();
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.OpenSub();
            } else if (EventStr.Equals("Event_Up")) // 위로
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.nameBoxClose();
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.itemBtnUp();
            }
            else if (EventStr.Equals("Event_Down")) // 아래로
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.nameBoxClose();
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.itemBtnDown();
            }
            else if (EventStr.Equals("Event_NameBox"))
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.nameBoxClose();
            }
        }

        /// <summary>
        /// Week groups pass a zero-based week number, so a Week_3 button with index 5 calls
        /// selectItem(2, 5).
        /// </summary>
        public void Btn_Group_Week_1( string EventStr, int EventIndex )
        {
            if (EventStr.Equals("Event_Select")) // 데이터 선택
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.selectItem(0, EventIndex);
            }
        }

        public void Btn_Group_Week_2( string EventStr, int EventIndex )
        {
            if (EventStr.Equals("Event_Select")) // 데이터 선택
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.selectItem(1, EventIndex);
            }
        }

        public void Btn_Group_Week_3( string EventStr, int EventIndex )
        {
            if (EventStr.Equals("Event_Select")) // 데이터 선택
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.selectItem(2, EventIndex);
            }
        }

        public void Btn_Group_Week_4( string EventStr, int EventIndex )
        {
            if (EventStr.Equals("Event_Select")) // 데이터 선택
            {
                NGameProcess.NLobby.NFunction.AttendentMonthPopup.selectItem(3, EventIndex);
            }
        }
    }
}
