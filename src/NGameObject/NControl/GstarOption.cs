/*
 * Option screen holding the password, menu, connection and game panels. It has a left/right button
 * pair and a text label for each cycled setting (nation, channel and two Zakum settings), plus
 * confirm buttons, a kick-all button and a total play-time label. No behaviour lives here, and
 * SetBackButton is empty.
 */
#region

using UIBase.NComponent;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
    using CUIButton = UIBase.NComponent.CUIButton;
    using CUIText = UIBase.NComponent.CUIText;

    public class GstarOption : IControl
    {
        public CUIButton[] CloseButtons;

        public GameObject PasswordSet;
        public GameObject MenuSet;
        public GameObject ConnectSet;
        public GameObject GameSet;

        public CUIButton PasswordButton;
        public CUIText PasswordText;

        public CUIButton ConnectSetButton;
        public CUIButton GameSetButton;

        public CUIButton NationLeftButton;
        public CUIButton NationRightButton;
        public CUIText NationText;

        public CUIButton ChannelLeftButton;
        public CUIButton ChannelRightButton;
        public CUIText ChannelText;

        public CUIButton ConnectConfirmButton;

        public CUIButton ZakumActiveLeftButton;
        public CUIButton ZakumActiveRightButton;
        public CUIText ZakumActiveText;

        public CUIButton ZakumTimeoutLeftButton;
        public CUIButton ZakumTimeoutRightButton;
        public CUIText ZakumTimeoutText;

        public CUIButton ZakumConfirmButton;

        public CUIButton KickAllClientButton;

        public CUIText TotalPlayTimeText; 
 
        public override void SetBackButton()
        {
        }
    }
}
