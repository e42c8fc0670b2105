/*
 * Option page for general settings. Open shows the page and reads six Default_Option values and
 * the framerate value from the Option/Root config table. Each option value is passed as the state
 * of the matching tab, and the framerate button is set on only for 1.
 */
using System.Collections.Generic;


using NBase.NFileCache.NFunction;
using NBase.NFileCache.NFeature;
using UIBase.NComponent;

using UIBase;

using UnityEngine;

namespace NGameObject.NControl.NNewOption
{
    public class Setting : MonoBehaviour
    {
        public CUIButton BtnInitSetting;
        public CUIButton Push;
        public CUIButton Framerate;
        public CUIButton CamerasettingBtn;
        public CUIButton DamageEffectBtn;
        public UILabel CameraSizeInfoLabel;

        /// <summary>
        /// Each member's name is also the config key read in Open, and its integer value is the
        /// TabList index it drives. Reordering members or TabList changes which tab gets which
        /// setting.
        /// </summary>
        public enum ETapListType
        {
            Default_Option_0,
            Default_Option_1,
            Default_Option_2,
            Default_Option_3,
            Default_Option_4,
            Default_Option_5,            
        }

        /// <summary>
        /// The setting groups by their place in TabList, in the order the option menu links them.
        /// </summary>
        public enum eTabList
        {
            Control,
            Interface,
            Share,
            Sound,
            Notice,
            Graphic,
        }

        #region 탭리스트
        /// <summary>
        /// Needs at least six entries. Open indexes 0 to 5, so a shorter list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<CUITab> TabList;
        
        #endregion

        public void Open()
        {
            base.gameObject.SetActive(true);
            
            Table tbl = Config.SearchAndCreateTable("Option", "Root");

            int backgroundEffectOption      = int.Parse(Config.GetCell(tbl, "Default_Option_0"));
            int skillEffectOption           = int.Parse(Config.GetCell(tbl, "Default_Option_1"));
            int bgmOption                   = int.Parse(Config.GetCell(tbl, "Default_Option_2"));
            int soundEffectOption           = int.Parse(Config.GetCell(tbl, "Default_Option_3"));
            int cashNotificationOption      = int.Parse(Config.GetCell(tbl, "Default_Option_4"));
            int dropItemNotificationOption  = int.Parse(Config.GetCell(tbl, "Default_Option_5"));
            // int.Parse throws on a non-integer cell, which stops Open after the page is already
            // active.
            int framerateOption             = int.Parse(Config.GetCell(tbl, "Framerate"));

            // The raw config value is passed straight through as the tab's state with no mapping.
            this.TabList[(int)ETapListType.Default_Option_0].Change(backgroundEffectOption);
            this.TabList[(int)ETapListType.Default_Option_1].Change(skillEffectOption);
            this.TabList[(int)ETapListType.Default_Option_2].Change(bgmOption);
            this.TabList[(int)ETapListType.Default_Option_3].Change(soundEffectOption);
            this.TabList[(int)ETapListType.Default_Option_4].Change(cashNotificationOption);
            this.TabList[(int)ETapListType.Default_Option_5].Change(dropItemNotificationOption);
            // Framerate is a toggle button rather than a tab, so its value is compared with 1
            // instead of passed through.
            this.Framerate.SetState(framerateOption == 1);
        }
        public void Close()
        {
            base.gameObject.SetActive(false);
        }
    }


}
