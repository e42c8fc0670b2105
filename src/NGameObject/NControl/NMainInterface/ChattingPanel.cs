/*
 * Holds the chat panel's one-line and three-line layouts and the shared list of chat messages they
 * display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase;
using UIBase.NObject;
using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class ChattingPanel : MonoBehaviour
    {
        /// <summary>
        /// Message colour defaults to white.
        /// </summary>
        public class Message
        {
            public string Text;
            public Color32 Color = UnityEngine.Color.white;
        }

        [Serializable]
        public class Set
        {
            public GameObject Container;
            public List<CUIText> TextList;
            public CUIButton ToggleButton;
            public CUIButton ChatButton;
            public CUIButton MacroButton;            
        }

        public GameObject Panel;

        public CUIText TempText;

        public ChattingPanel.Set OneLine;
        public ChattingPanel.Set ThreeLine;

        /// <summary>
        /// Returns the live list, so callers add and remove messages directly.
        /// </summary>
        public List<ChattingPanel.Message> MessageList
        {
            get { return this.messageList; }
        }

        private List<ChattingPanel.Message> messageList = new List<ChattingPanel.Message>();
    }
}
