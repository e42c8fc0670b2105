using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// Upgrade tab of the star force window: the item and its stars, the level review list, the
    /// cost against the money held, the option items (star catch, safety, protect, lucky day) and
    /// the upgrade button.
    /// </summary>
    public class UpgradeTab : MonoBehaviour
    {
        public CUISprite ItemIcon;
        public CUISprite[] StarIconArray;
        public CUIListNew ReviewLevelList;
        public CUIText NeedMethoValueText;
        public GameObject HotTimeTag;
        public CUISpriteAnim Effect;

        public UpgradeOptionItem Starcatch;
        public UpgradeOptionItem Safety;
        public UpgradeOptionItem Protect;
        public UpgradeOptionItem Luckyday;

        public CUIButton UpgradeEnableButton;

        // Table cost of the upgrade, and the cost after the chosen options.
        public int originMetho;
        public int CurrentMetho;
    }
}
