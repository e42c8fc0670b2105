/*
 * Option page for effect display settings. Open shows the page and reads six values from the
 * Option/Root config table. Each toggle button is set on when its value is 1 and off otherwise.
 */
using UnityEngine;

using NBase.NFileCache.NFunction;
using NBase.NFileCache.NFeature;
using UIBase.NComponent;

namespace NGameObject.NControl.NNewOption
{
    public class EffectSetting : MonoBehaviour
    {
        public CUIButton BtnInitSetting;

        public CUIButton MyEffectQuality;
        public CUIButton OthersEffectQuality;
        public CUIButton BigDummyQuality;

        public CUIButton MyEffectView;
        public CUIButton MyServantView;
        public CUIButton MyDamageFontView;

        public void Open()
        {
            base.gameObject.SetActive(true);

            Table tbl = Config.SearchAndCreateTable("Option", "Root");

            // int.Parse throws on a cell that is not an integer. A bad config value would stop
            // Open partway, after the page is already active.
            int myEffectQualityOption   = int.Parse(Config.GetCell(tbl, "MyEffectQuality"));
            int othersEffectQualityOption = int.Parse(Config.GetCell(tbl, "OthersEffectQuality"));
            int bigDummyQualityOption = int.Parse(Config.GetCell(tbl, "BigDummyQuality"));
            int myEffectShowOption = int.Parse(Config.GetCell(tbl,StringRef.Option_MyEffectView));
            int myServantView = int.Parse(Config.GetCell(tbl, StringRef.Option_MyServantView));
            int myDamageFont = int.Parse(Config.GetCell(tbl, StringRef.Option_MyDamageFontView));

            // Any value other than 1, such as 0 or 2, leaves the button off.
            this.MyEffectQuality.SetState(myEffectQualityOption == 1);
            this.BigDummyQuality.SetState(bigDummyQualityOption == 1);
            this.OthersEffectQuality.SetState(othersEffectQualityOption == 1);
            this.MyEffectView.SetState(myEffectShowOption == 1);
            this.MyServantView.SetState(myServantView == 1);
            this.MyDamageFontView.SetState(myDamageFont == 1);
        }
        public void Close()
        {
            base.gameObject.SetActive(false);
        }
    }
}
