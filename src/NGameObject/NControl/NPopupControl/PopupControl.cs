/*
 * Yes/no popup for opening or leaving the OX quiz event. Open stores the popup type, runs Init,
 * and then points every button at the caller's event group and handler. Init adds a background
 * copy under the popup and shows or hides the title object by type. It also loads the matching
 * title, button and message texts from the language table. A null handler stops Open before
 * anything is shown or changed.
 */
using UIBase.NComponent;
using System.Collections.Generic;
using NBase.NObject;

using UnityEngine;

namespace NGameObject.NControl.NPopupControl
{

    public class PopupControl : IControl
    {     
        public GameObject thisObject;
        public List<GameObject> Object_List;
        public List<CUIText> Text_List;
        public List<CUIButton> Button_List;
        public DefaultPopup PopupBg;

        /// <summary>
        /// Chooses which text set Init loads and whether the title object is shown.
        /// </summary>
        public enum PopupType
        {
            Popop_EventOpen,
            Popop_EventClose,
        }

        /// <summary>
        /// Positions in Text_List, also used to index Object_List for the title object.
        /// </summary>
        public enum TextList
        {
            Title_Base,
            Title_Shadow,
            Btn_OK,
            Btn_Cancel,
            Msg_Main,
            Msg_Sub,
        }

        /// <summary>
        /// Set only by Open; before any Open it holds the first value, Popop_EventOpen.
        /// </summary>
        private PopupType popupType;

        public override void SetBackButton()
        {
            CUIButton btn = GetCloseBtn();
            if (null != btn)
            {
                StackBackButton.Push(btn);
            }
        }

        /// <summary>
        /// Unlike the party popup, this matches only buttons whose event type is Event_Close, and
        /// returns null when the list is null or none match.
        /// </summary>
        public CUIButton GetCloseBtn()
        {
            if (null == Button_List)
                return null;

            foreach (var button in Button_List)
            {
                if (button.EventType == CUIButton.ETouchEvent.Event_Close )
                {
                    return button;
                }
            }

            return null;
        }

        /// <summary>
        /// Each call instantiates a new background copy, parents it at unit scale and copies this
        /// panel's depth onto it.
        /// </summary>
        public void Init()
        {            
            // Bg.
            DefaultPopup bg = Instantiate(PopupBg) as DefaultPopup;
            bg.transform.parent = this.transform;
            bg.transform.localScale = Vector3.one;
            var bgUIPanel = bg.GetComponent<UIPanel>();
            var myUIPanel = thisObject.GetComponent<UIPanel>();
            bgUIPanel.depth = myUIPanel.depth;

            if( PopupType.Popop_EventOpen == popupType )
            {
                // Object_List index 0 (Title_Base) is the title object, shown for the open prompt
                // and hidden for the exit prompt.
                Object_List[(int)TextList.Title_Base].SetActive(true);
            }
            else if (PopupType.Popop_EventClose == popupType)
            {
                Object_List[(int)TextList.Title_Base].SetActive(false);
            }

            initText();
        }

        private void initText()
        {            
            if ( 0 < Text_List.Count )
            {
                // Each type fills all six labels: the open prompt uses the open title, button and
                // message codes, and the exit prompt uses the exit codes.
                if ( PopupType.Popop_EventOpen == popupType )
                {
                    setTextCode(TextList.Title_Base, "OxQuiz_Open_Title");
                    setTextCode(TextList.Title_Shadow, "OxQuiz_Open_Title");
                    setTextCode(TextList.Btn_OK, "OxQuiz_TEXT_12");
                    setTextCode(TextList.Btn_Cancel, "OxQuiz_TEXT_13");
                    setTextCode(TextList.Msg_Main, "OxQuiz_Open_Msg");
                    setTextCode(TextList.Msg_Sub, "OxQuiz_TEXT_14");
                }
                else if (PopupType.Popop_EventClose == popupType)
                {
                    setTextCode(TextList.Title_Base, "OxQuiz_Exit_Title");
                    setTextCode(TextList.Title_Shadow, "OxQuiz_Exit_Title");
                    setTextCode(TextList.Btn_OK, "OxQuiz_TEXT_5");
                    setTextCode(TextList.Btn_Cancel, "OxQuiz_TEXT_6");
                    setTextCode(TextList.Msg_Main, "OxQuiz_Exit_Msg");
                    setTextCode(TextList.Msg_Sub, string.Empty);
                }
                else
                {
                    setTextCode(TextList.Title_Base, string.Empty);
                    setTextCode(TextList.Title_Shadow, string.Empty);
                    setTextCode(TextList.Btn_OK, string.Empty);
                    setTextCode(TextList.Btn_Cancel, string.Empty);
                    setTextCode(TextList.Msg_Main, string.Empty);
                    setTextCode(TextList.Msg_Sub, string.Empty);
                }
            }            
        }

        public void setTextCode(TextList textIndex, string textCode)
        {
            var text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(textCode);
            Text_List[(int)textIndex].SetText(text, false);
        }

        public void setText(TextList textIndex, string text)
        {
            Text_List[(int)textIndex].SetText(text, false);
        }

        /// <summary>
        /// popupType must be set before Init, because Init reads it. Buttons are wired after Init,
        /// each with the same group and handler.
        /// </summary>
        public void Open( PopupType type, int groupIndex, IEHandler handler )
        {
            if (null == handler)
            {
                return;
            }

            popupType = type;
            Init();

            for (int i = 0; i < Button_List.Count; ++i)
            {
                Button_List[i].EventGroup = groupIndex;
                Button_List[i].EHandler = handler;
            }

        }

    }
}
