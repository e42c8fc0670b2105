/*
 * Holds the scene references for the duty screen: buttons, reward effects, a dictionary of list
 * items keyed by ushort, and values for scrolling and reward animation. Its only behaviour is
 * registering the close button for back navigation.
 */
using System.Collections.Generic;

using NGameObject.NControl.NDuty;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class EventDuty : IControl
    {
        public CUIButton ButtonClose;
        public CUIButton ButtonAssociation;
        public CUIButton ButtonQuestion;
        public CUIText ForeinID;
        public CUIPackedSprite DutyEffect;
        public CUIPackedSprite DutyEffectRewardAll;
        public NGameObject.NControl.NDuty.Daily DailyTask;
        public Dictionary<ushort, DutyListItem> dicReward = new Dictionary<ushort, DutyListItem>();
        public NGameObject.NControl.NDuty.DutyListItem RewardAnimationDutyItem;

        public GameObject InputBlockForward;
        public NGameObject.NControl.NDuty.Reward reward;
        public bool receivingReward = false;
        public int RewardAllSendCount = 0;
        public Vector3 originScrollLocalPosition = new Vector3();
        public Vector2 originClipOffset = new Vector2();
        public float animationMoveTime = 0.4f;

        public override void SetBackButton()
        {
            // The back action is mapped to the close button.
            StackBackButton.Push(this.ButtonClose);
        }

        public override void SetTutorial()
        {
        }
    }
}
