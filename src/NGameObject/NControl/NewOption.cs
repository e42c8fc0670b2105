/*
 * Options window with four tabs, each pairing a panel with a notify text. Open starts on the Info
 * tab. SetTab records the choice and moves the tab strip by the enum's integer value. It then
 * closes every panel, hides every notify text, and opens only the chosen panel and shows its text.
 * SetBackButton pushes CloseButton onto StackBackButton.
 */
using UnityEngine;

using NGameObject.NControl.NNewOption;

namespace NGameObject.NControl
{
    public class NewOption : IControl
    {
        #region Enum
        /// <summary>
        /// Each value is cast to int and passed to Tab.Change as the tab index.
        /// </summary>
        public enum ETab
        {
            Info = 0,
            Setting = 1,
            EffectSetting = 2,
            Community = 3,
        }
        #endregion

        #region Field
        public UIBase.NComponent.CUIButton CloseButton;
        public UIBase.NComponent.CUITab Tab;
        public Info Info;
        public Setting Setting_new;
        public EffectSetting EffectSetting;
        public Community Community;

        public UIBase.NComponent.CUIText NotifyInfo;
        public UIBase.NComponent.CUIText NotifySetting;
        public UIBase.NComponent.CUIText NotifyEffectSetting;
        public UIBase.NComponent.CUIText NotifyCommunity;




        /// <summary>
        /// Last tab set by SetTab, exposed read-only through eTab.
        /// </summary>
        private ETab etab;
        #endregion

        #region Property
        public ETab eTab { get { return etab; } }
        #endregion

        #region IControl
        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }

        public override void SetTutorial()
        {
        }
        #endregion

        #region NOptionSet
        public void Open()
        {
            this.SetTab(ETab.Info);
        }

        public void SetTab(ETab eTab)
        {
            this.etab = eTab;
            this.Tab.Change((int)this.etab);
            
            // Closing all four panels first leaves only the chosen one open, whichever tab was
            // open before.
            Info.Close();
            Setting_new.Close();
            Community.Close();
            EffectSetting.Close();

            NotifyInfo.SetActive(false);
            NotifySetting.SetActive(false);
            NotifyEffectSetting.SetActive(false);
            NotifyCommunity.SetActive(false);

            // A value outside the four members still reaches Tab.Change but leaves every panel
            // closed and every notify text hidden.
            if (eTab == ETab.Info)
            {
                this.Info.Open();
                NotifyInfo.SetActive(true);
                return;
            }
            else if (eTab == ETab.Setting)
            {
                this.Setting_new.Open();
                NotifySetting.SetActive(true);
                return;
            }
            else if (eTab == ETab.EffectSetting)
            {
                EffectSetting.Open();
                NotifyEffectSetting.SetActive(true);
                return;
            }
            else if (eTab == ETab.Community)
            {
                Community.Open();
                NotifyCommunity.SetActive(true);
                return;
            }
        }
        #endregion
    }
}
