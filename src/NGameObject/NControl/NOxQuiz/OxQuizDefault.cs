/*
 * Holds the base OX-quiz panel. init localizes its one info text and binds every button to the
 * given event group and shared handler; open and close only toggle thisObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizDefault : MonoBehaviour
    {
        /// <summary>
        /// Enum values are indexes into Text_List, so Info needs at least one entry there.
        /// </summary>
        public enum TextList
        {
            Info = 0,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;

        private void initText()
        {
            if (0 < this.Text_List.Count)
            {
                this.setTextCode(TextList.Info, "OxQuiz_TEXT_1");
            }
        }

        public void init(int groupIndex, NBase.NObject.IEHandler handler)
        {
            if (0 < this.Text_List.Count)
            {
                this.initText();
            }

            if (0 < this.Button_List.Count)
            {
                for (int i = 0; i < this.Button_List.Count; i++)
                {
                    // groupIndex comes from OxQuizInterface.BtnGroupIndex and tags these buttons
                    // as belonging to this panel for the shared handler.
                    this.Button_List[i].EventGroup = groupIndex;
                    this.Button_List[i].EHandler = handler;
                }
            }
        }

        public void open()
        {
            this.thisObject.SetActive(true);
        }

        public void close()
        {
            this.thisObject.SetActive(false);
        }

        public void setTextCode(TextList textIndex, string textCode)
        {
            // Looks the message up by key in the language table; setText skips the lookup and
            // shows raw text.
            string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(textCode);
            this.Text_List[(int)textIndex].SetText(msg, false);
        }

        public void setText(TextList textIndex, string text)
        {
            this.Text_List[(int)textIndex].SetText(text, false);
        }
    }
}
