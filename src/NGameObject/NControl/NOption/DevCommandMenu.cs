/*
 * Developer command menu that holds a scroll list, a button, a text label and the list of command
 * strings.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NOption
{
    public class DevCommandMenu : MonoBehaviour
    {
        public CUIButton button;
        public CUIText text;
        public CUIListNew scroll;

        public int offset = 0;

        private List<string> commandList = new List<string>();
        public List<string> CommandList { get { return this.commandList; } }

        /// <summary>
        /// Resets the scroll position only when items exist, then empties both the list widget and
        /// commandList. Afterwards the scroll is hidden, the button shown and the text cleared.
        /// </summary>
        public void Clear()
        {
            if (0 < this.scroll.ListItem.Count)
            {
                this.scroll.ResetPosition();
            }

            this.scroll.RemoveAll();
            this.commandList.Clear();

            this.scroll.gameObject.SetActive(false);
            this.button.gameObject.SetActive(true);
            this.text.SetText(string.Empty);
        }
    }
}
