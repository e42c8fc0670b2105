/*
 * Festival event panel. It holds the tab and task lists, a reward button with its collider and
 * completed marker, and reward and period descriptions. It also has a progress bar with separate
 * run and finish images, plus the reward icon, count and effect.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent
{
    public class Festival : MonoBehaviour
    {
        public UIBase.NComponent.CUIListNew TabList;
        public UIBase.NComponent.CUIListNew TaskList;

        public UIBase.NComponent.CUIButton RewardButton;

        public BoxCollider RewardButtonBoxCollider;

        public GameObject RewardButtonComplete;

        public UIBase.NComponent.CUIText DescReward;
        public UIBase.NComponent.CUIText DescPeriod;

        public UISlider ProgressSlider;
        public UIBase.NComponent.CUIText ProgressText;
        public UISprite ProgressRunImage;
        public UISprite ProgressFinishImage;

        public UIBase.NComponent.CUISprite RewardIcon;
        public UIBase.NComponent.CUIItemIcon RewardItemIcon;
        public UIBase.NComponent.CUIText RewardItemCount;
        public UIBase.NComponent.CUIPackedSprite RewardEffect;

        /// <summary>
        /// Festival table row that the panel shows; it is assigned by other code.
        /// </summary>
        public Logic.NTable.NFlyweight.NDuty.Festival.Flyweight Flyweight { get; set; }
    }
}
