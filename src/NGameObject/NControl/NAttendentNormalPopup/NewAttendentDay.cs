using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NAttendentNormalPopup
{
    /// <summary>
    /// The monthly attendance board in its newer layout: the month's days in week rows, of which
    /// one page is shown at a time, and a name box for the item of a selected day. Its buttons
    /// report to one IEHandler by event group (Main, Week_1 to Week_4) and event index (the day in
    /// the week).
    /// </summary>
    public class NewAttendentDay : IControl
    {
        public const int DaysOfWeek = 7;

        public List<CUIButton> Button_List;
        public CUIButton CloseButton;
        public CUIText Title;
        // Day slots in order: week 1 day 1 is Days[0], week 2 day 1 is Days[7].
        public AttendentDay[] Days;
        // The pages the up and down buttons move through.
        public GameObject[] Pages;
        public GameObject NameBox;
        public CUIText NameBoxText;

        private int page = 0;

        /// <summary>
        /// Gives every button the handler (the groups and indexes are set on the buttons) and
        /// starts on the first page with the name box closed.
        /// </summary>
        public void init(NBase.NObject.IEHandler handler)
        {
            foreach (CUIButton button in this.Button_List)
            {
                button.EHandler = handler;
            }
            this.nameBoxClose();
            this.ShowPage(0);
        }

        public void BtnUp()
        {
            this.ShowPage(this.page - 1);
        }

        public void BtnDown()
        {
            this.ShowPage(this.page + 1);
        }

        /// <summary>
        /// Shows the page, kept within the first and the last.
        /// </summary>
        public void ShowPage(int index)
        {
            this.page = Mathf.Clamp(index, 0, this.Pages.Length - 1);
            for (int i = 0; i < this.Pages.Length; i++)
            {
                this.Pages[i].SetActive(i == this.page);
            }
        }

        /// <summary>
        /// Opens the name box over the selected day with the name of its item. A slot beyond the
        /// board does nothing.
        /// </summary>
        public void selectItem(int eventGroup, int eventIndex)
        {
            int slot = eventGroup * DaysOfWeek + eventIndex;
            if (0 > slot || this.Days.Length <= slot)
                return;

            AttendentDay day = this.Days[slot];
            this.NameBoxText.SetText(day.ItemName.Label.text);
            this.NameBox.transform.position = day.transform.position;
            this.NameBox.SetActive(true);
        }

        public void nameBoxClose()
        {
            this.NameBox.SetActive(false);
        }

        public override void SetBackButton()
        {
            if (null != this.CloseButton)
            {
                StackBackButton.Push(this.CloseButton);
            }
        }
    }
}
