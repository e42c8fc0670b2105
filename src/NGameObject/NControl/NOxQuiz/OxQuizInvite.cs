/*
 * Holds the invite popup, which is an IControl of its own. init localizes the message and the
 * confirm and cancel labels, then binds every button to the given group and handler; open and
 * close toggle thisObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase.NComponent;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizInvite : IControl
    {
        /// <summary>
        /// Indexes into Text_List; the three labels need at least three entries in this order.
        /// </summary>
        public enum TextList
        {
            InviteMsg = 0,
            Btn_confirm = 1,
            Btn_Cancel = 2,
        }

        public GameObject thisObject;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;

        private void initText()
        {
            if (0 < this.Text_List.Count)
            {
                this.setTextCode(TextList.InviteMsg, "OxQuiz_TEXT_4");
                this.setTextCode(TextList.Btn_confirm, "OxQuiz_TEXT_5");
                this.setTextCode(TextList.Btn_Cancel, "OxQuiz_TEXT_6");
            }
        }

        /// <summary>
        /// Texts are set only when the list is non-empty, and buttons are bound only when they
        /// exist, so a popup without either initializes quietly.
        /// </summary>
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
            string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(textCode);
            this.Text_List[(int)textIndex].SetText(msg, false);
        }

        public void setText(TextList textIndex, string text)
        {
            this.Text_List[(int)textIndex].SetText(text, false);
        }

        /// <summary>
        /// Overrides the IControl back-button hook with an empty body.
        /// </summary>
        public override void SetBackButton()
        {

        }
    }
}
