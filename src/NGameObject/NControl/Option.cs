/*
 * Option screen holding buttons, labels and popup menus for client settings, test and dev
 * commands, nation choice and community actions; SetBackButton pushes closeButton onto
 * StackBackButton. Initialize adds two entries to popupMenu, sorts that menu's scroll list, and
 * writes the saved Nation preference into currentNation. Unity's PlayerPrefs.GetString returns an
 * empty string when the key is absent, so the label is blank until a nation has been saved.
 */
using UnityEngine;

using NGameObject.NControl.NOption;

using NBase.NProcess.NPerform;
using UIBase.NComponent;
using Swift.Infra;

using NGameObject.NControl.NTransactionSet;

namespace NGameObject.NControl
{
    public class Option : IControl
    {
        #region _____CLIENTBASIC____

        #region Button
        /// <summary>
        /// closeButton is the button pushed by SetBackButton; the level-up and frame buttons
        /// follow.
        /// </summary>
        public UIBase.NComponent.CUIButton closeButton;
        public UIBase.NComponent.CUIButton LevelupButton;
        public UIBase.NComponent.CUIButton frameButton;
            
        /// <summary>
        /// Language picker button, its popup menu and the current-language label.
        /// </summary>
        public UIBase.NComponent.CUIButton openLanguageButton;
        public PopupMenu popupMenu;
        public UILabel currentLanguage;

        #region TJ Test
        /// <summary>
        /// Buttons grouped under the TJ Test region.
        /// </summary>
        public UIBase.NComponent.CUIButton TJAppLaunch;
        public UIBase.NComponent.CUIButton TJStageFailed;
        public UIBase.NComponent.CUIButton TJInsufficientCurrency;
        public UIBase.NComponent.CUIButton TJCurrencyBalance;
        public UIBase.NComponent.CUIButton TJSpendCurrency;
        public UIBase.NComponent.CUIButton TJAwardCurrency;
        #endregion


        /// <summary>
        /// Dev command controls: a selector set, an easy command set with its menus, a text field,
        /// and send and close buttons.
        /// </summary>
        public UIBase.NComponent.CUIButton SelectDevCommandButton;
        public GameObject SelectDevCommandSet;
        public UIBase.NComponent.CUIButton EasyDevCommandButton;
        public DevCommandSet EasyDevCommandSet;
        public UIBase.NComponent.CUIButton DevCommandCloseButton;
        public DevCommandMenu[] DevCommandMenu;
        public UIBase.NComponent.CUIButton DevCommandTextButton;
        public UIBase.NComponent.CUIText DevCommandText;
        public UIBase.NComponent.CUIButton DevCommandSendButton;

        /// <summary>
        /// Buttons for ActionRevise and SkillPreProcess with their texts, then the Auction,
        /// RandomBox, Setup, Mem, Purchase, PurchaseRestore and Rank buttons.
        /// </summary>
        public UIBase.NComponent.CUIButton ActionReviseButton;
        public UIBase.NComponent.CUIText ActionReviseText;
        public UIBase.NComponent.CUIButton SkillPreProcessButton;
        public UIBase.NComponent.CUIText SkillPreProcessText;
        public UIBase.NComponent.CUIButton AuctionButton;
        public UIBase.NComponent.CUIButton RandomBoxButton;
        public UIBase.NComponent.CUIButton SetupButton;
        public UIBase.NComponent.CUIButton MemButton;
        public UIBase.NComponent.CUIButton PurchaseButton;
        public UIBase.NComponent.CUIButton PurchaseRestoreButton;
        public UIBase.NComponent.CUIText PurchaseRestoreButtonText;
        public UIBase.NComponent.CUIButton RankButton;

        /// <summary>
        /// UI pixel resize button and its label.
        /// </summary>
        public UIBase.NComponent.CUIButton UIPixelResizeButton;
        public UILabel UIPixelResizeText;

        public UILabel GameCameraRevisionSetInfoText;
        #endregion

        /// <summary>
        /// Buttons named for adding money and cash.
        /// </summary>
        public UIBase.NComponent.CUIButton addMoney;
        public UIBase.NComponent.CUIButton addCash;

        /// <summary>
        /// Channel select button and command input and send controls.
        /// </summary>
        public UIBase.NComponent.CUIButton selectChannelButton;
        public UIBase.NComponent.CUIButton commandInputButton;
        public UIBase.NComponent.CUIButton commandSendButton;

        public UIBase.NComponent.CUIText commandInputText;
        #endregion _____CLIENTBASIC____

        /// <summary>
        /// Nation picker button, its menu, and the label that Initialize writes to.
        /// </summary>
        public UIBase.NComponent.CUIButton openNationButton;
        public PopupMenu nationPopupMenu;
        public UILabel currentNation;

        #region Community - 커뮤니티 관련
        /// <summary>
        /// Community buttons for log, plate, banner, local push, user info, auth login and logout.
        /// </summary>
        public UIBase.NComponent.CUIButton logButton;
        public UIBase.NComponent.CUIButton Plate;
        public UIBase.NComponent.CUIButton Banner;
        public UIBase.NComponent.CUIButton LocalPush;
        public UIBase.NComponent.CUIButton UserInfo;
        public UIBase.NComponent.CUIButton AuthLogin;
        public UIBase.NComponent.CUIButton Logout;        
        #endregion

        public override void SetBackButton()
        {
            StackBackButton.Push(closeButton);
        }

        public void Initialize()
        {
            popupMenu.Insert("KOR", "KOR");
            popupMenu.Insert("USA", "USA");

            // Sorting runs after both inserts, so the scroll list includes them.
            popupMenu.scroll.Sort();

            currentNation.text = PlayerPrefs.GetString("Nation");
        }
    }
}
