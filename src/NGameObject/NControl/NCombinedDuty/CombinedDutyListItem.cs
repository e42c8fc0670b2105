/*
 * List row for one duty entry. It holds the duty's index, kind and reward state, together with the
 * widgets that draw it: frame, title, description, progress bar, reward icons, reward and
 * navigation buttons, and a lock object. The fields are filled by list code elsewhere, and the
 * class itself has no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty
{
    public class CombinedDutyListItem : UIBase.NObject.NList.UIListItem
    {
        /// <summary>
        /// Kind of duty that the row belongs to.
        /// </summary>
        public enum EType
        {
            Serial,
            Daily,
            Online,
            Festival
        }

        /// <summary>
        /// Reward state of the row.
        /// </summary>
        public enum EState
        {
            Normal,
            Reward,
            Complete
        }

        public ushort DutyIndex
        {
            get;
            set;
        }

        public EType Type
        {
            get;
            set;
        }

        public EState State
        {
            get;
            set;
        }

        public UISprite frame;
        public UISprite frameCover;
        public UIBase.NComponent.CUISprite sortIcon;
        public UIBase.NComponent.CUIText sortTitle;
        public UIBase.NComponent.CUIText description;
        public UIBase.NComponent.CUIText eventEntTime;
        /// <summary>
        /// Stored flag with no logic attached in this class.
        /// </summary>
        public bool progressFinish;
        public UILabel progressText;
        public UISlider progress;
        public UISprite progressBarRunImage;
        public UISprite progressBarFinishImage;
        public UILabel RewardText;
        public UISprite buttonRunImage;
        public UISprite buttonFinishImage;
        public UISprite buttonCompleteImage;
        public UIBase.NComponent.CUIButton BtnReward;
        public UIBase.NComponent.CUIButton BtnNavigation;
        public UIBase.NComponent.CUIText BtnNavigationText;
        public List<GameObject> listRewards;
        public GameObject RewardIcon;
        public GameObject RewardIconEventDaily;
        public UIBase.NComponent.CUIItemIcon RewardItem;
        public UIBase.NComponent.CUIText RewardItemCount;
        public GameObject RewardItemSet;
        public GameObject Lock;

        /// <summary>
        /// Kept out of the Unity Inspector; this class never assigns it.
        /// </summary>
        [HideInInspector]
        public Logic.NTable.NFlyweight.NReward.Reward.Flyweight RewardFlyweight;

        /// <summary>
        /// The duty task that the row represents; it is not assigned here.
        /// </summary>
        public Logic.NFeature.NProperty.Duty.Task task;
    }
}
