/*
 * Serialized view holder for the duty screen. It exposes scene references: the close and
 * reward-all buttons, effects, one task panel per EType value, the reward animation item and an
 * input blocker. It also holds public reward state and pushes its close button onto
 * StackBackButton.
 */
using System;
using System.Collections.Generic;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using NGameProcess.NField.NFunction;
using NProperty = Logic.NFeature.NProperty;
using UnityEngine;
using NGameObject.NControl;
using NGameObject.NControl.NDuty;

namespace NGameObject.NControl
{
    public class Duty : IControl
    {
        public enum EType
        {
            Daily,
            Serial,
            EventDaily,
            EventSerial
        }

        /* Serialized Scene Object */
        public CUIButton BtnClose;
        public CUIButton BtnRewardAll;
        public CUIPackedSprite DutyEffect;
        public CUIPackedSprite DutyEffectRewardAll;
        public Daily DailyTask;
        public Serial SerialTask;
        public EventDaily EventDailyTask;
        public NDuty.EventSerial EventSerialTask;
        public DutyListItem RewardAnimationDutyItem;
        public GameObject InputBlockForward;
        public Reward reward;

        public bool receivingReward; // 보상을 받을때는 true, 보상을 다 받으면 false 
        public int RewardAllSendCount;

        /// <summary>
        /// Maps a 16-bit id to a list item; it starts as an empty dictionary, so entries can be
        /// added without a null check.
        /// </summary>
        public Dictionary<UInt16, DutyListItem> dicReward = new Dictionary<ushort, DutyListItem>() ;

        public float animationMoveTime = 0.4f;
        public Vector3 originScrollLocalPosition;
        public Vector2 originClipOffset;

        [HideInInspector] public bool isRewardAll;

        [HideInInspector]
        public EType Type { get; set; }

        override public void SetBackButton()
        {
            // Pushes BtnClose onto the shared StackBackButton; SetTutorial below does nothing for
            // this screen.
            StackBackButton.Push(BtnClose);
        }
        override public void SetTutorial()
        {
        }

    } // class Duty

} // namespace NGameObject.NControl
