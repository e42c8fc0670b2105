/*
 * Banner that shows a megaphone message of up to four lines, with tweens for its entrance and exit
 * and an info area with a name. SetMessageList copies the given strings into the four text fields,
 * and the back key maps to CloseButton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic.NTable;
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;

namespace NGameObject.NControl
{
    public class MegaphoneBanner : IControl
    {
        public UIBase.NComponent.CUIText FirstInputText;	    //첫번째 메시지 입력창
        public UIBase.NComponent.CUIText SecondInputText;		//두번째 메시지 입력창
        public UIBase.NComponent.CUIText ThirdInputText;	    //세번째 메시지 입력창
        public UIBase.NComponent.CUIText FourthInputText;		//네번째 메시지 입력창
        public UIBase.NComponent.CUIButton CloseButton;
        public UISprite BannerBackground;
        public GameObject BannerAttachPoint;

        public GameObject panel;
        public TweenPosition AppearAnimation;
        public TweenPosition WalkOutAnimation;

        public int maxMessageCount = 4;

        public GameObject InfoObject;
        public UIBase.NComponent.CUIText Name;
        public GameObject AttachPoint;
        public UISprite AttachBackground;

        public Vector3 PreviewScale;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        ///<sumary>
        /// MessageList를 입력받아서 Text들을 설정해 주는 함수 입니다.
        ///</sumary>
        public void SetMessageList(List<string> messageList)
        {
            // messageList must hold at least maxMessageCount entries, or indexing throws
            // ArgumentOutOfRangeException; null or empty lines become a single space. Example:
            // ["hi", "", null, "yo"] gives "hi", " ", " ", "yo".
            List<string> tempList = new List<string>();
            for (int i = 0; i < maxMessageCount; ++i)
            {
                if (String.IsNullOrEmpty(messageList[i]))
                {
                    tempList.Add(" ");
                }
                else
                {
                    tempList.Add(messageList[i]);
                }

            }

            // Exactly four fields are written from tempList, so a maxMessageCount below 4 throws
            // here and entries past the fourth are ignored.
            FirstInputText.SetText(tempList[0]);
            SecondInputText.SetText(tempList[1]);
            ThirdInputText.SetText(tempList[2]);
            FourthInputText.SetText(tempList[3]);
        }
    }
}
