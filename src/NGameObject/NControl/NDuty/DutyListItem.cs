/*
 * Row widget for one duty task. It holds inspector-bound frame, progress, reward and button
 * widgets, plus the duty index, type and state that duty code sets. It also holds the reward table
 * flyweight that Reward reads to build its notification message.
 */
using Flyweight = Logic.NTable.NFlyweight.NReward.Reward.Flyweight;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    public class DutyListItem : UIBase.NObject.NList.UIListItem
    {
        /// <summary>
        /// Only two task kinds are kept per row, while Reward switches on Duty.EType, which also
        /// has event kinds.
        /// </summary>
        public enum EType
        {
            Serial,
            Daily,
        }

        public enum EState
        {
            Normal,
            Reward,
            Complete,
            // The reward handler's name for an unfinished task.
            Clear = Normal,
        }

        // ---------------------------------------------------------------------
        // UI Components
        // ---------------------------------------------------------------------
        public UISprite frame;
        /// <summary>
        /// Reward turns this cover on once its wait after the clear effect has run out.
        /// </summary>
        public UISprite frameCover;
        public CUISprite sortIcon;

        public CUIText sortTitle;
        public CUIText description;
        public CUIText eventEntTime;

        public bool progressFinish;
        public UILabel progressText;
        public UISlider progress;

        public UISprite progressBarRunImage;
        public UISprite progressBarFinishImage;

        public UILabel RewardText;

        public UISprite buttonRunImage;
        public UISprite buttonFinishImage;
        public UISprite buttonCompleteImage;

        public CUIButton BtnReward;
        public CUIButton BtnNavigation;

        public List<GameObject> listRewards;
        public GameObject RewardIcon;
        public GameObject RewardIconEventDaily;
        /// <summary>
        /// The reward item icon and its count text sit alongside the listRewards objects and the
        /// two reward icon variants.
        /// </summary>
        public CUIItemIcon RewardItem;
        public CUIText RewardItemCount;

        /// <summary>
        /// Null means no reward message. Reward checks for null before looking up and formatting
        /// the message.
        /// </summary>
        [HideInInspector]
        public Flyweight RewardFlyweight = null;



        // ---------------------------------------------------------------------
        // Business logic
        // ---------------------------------------------------------------------
        public ushort DutyIndex { get; set; }
        public EType Type { get; set; }
        /// <summary>
        /// Because Clear equals Normal, code that compares State cannot tell the two names apart.
        /// </summary>
        public EState State { get; set; }

    }
}
