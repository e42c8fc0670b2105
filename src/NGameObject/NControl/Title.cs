/*
 * Title screen control that holds the login group, login button and label, the intro cartoon and
 * the background texture, plus a settable AnimationFinished flag. SetBackButton pushes nothing, so
 * the back button has no target here.
 */
using UIBase.NComponent;
using NBase.NProcess;
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NControl.NUserList;
using NGameObject.NControl.NTitle;
using Swift;

namespace NGameObject.NControl
{
    public class Title : IControl
    {
        public GameObject LoginGroup;
        public CUIButton LoginButton;
        public GameObject LoginLabel;

        public IntroCartoon IntroCartoon;
        public UITexture backgroud;

        public bool AnimationFinished { get; set; }

        public Title()
            : base()
        { }
        

        public override void SetBackButton()
        {
            // 타이틀은 backbutton을 무시한다.
        }

        public void Awake()
        { 
            if (null != backgroud)
            {
            }
        }
    }
}
