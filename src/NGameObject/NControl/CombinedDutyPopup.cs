/*
 * Holds the widgets and shared state of a combined duty and event popup. This includes a major tab
 * list; duty, event and quest-dungeon duty panels with their lists, reset-time texts and get-all
 * buttons; and reward-progress fields. The nested enums name the selectable duty, event,
 * duty-display and task kinds, each ending with None. Type, EventType and DutyShowType record the
 * current selection, and SetBackButton registers CloseButton for back navigation.
 */
using Logic;
using NGameObject.NControl.NCombinedDuty;
using NGameObject.NControl.NCombinedDuty.NDuty;
using NGameObject.NControl.NCombinedDuty.NEvent;
using NGameObject.NControl.NCombinedDuty.NQuestDungeonDuty;
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl
{
    public class CombinedDutyPopup : IControl
    {
        /// <summary>
        /// Values are numbered explicitly from 0 to 5, with None last.
        /// </summary>
        public enum DutyType
        {
            DailyDuty = 0,
            OnlineDuty = 1,
            GeneralDuty = 2,
            DailyContent = 3,
            WeeklyConent = 4,
            None = 5,
        }

        /// <summary>
        /// Members use default numbering from 0, so PlayTime is 10 and None is 11.
        /// </summary>
        public enum EEventType
        {
            Event,
            Attendance,
            DailyEvent,
            Roulette,
            Festival,
            Ring,
            Dice,
            RockPaperScissors,
            EventDuty,
            MaeSaeng,
            PlayTime,
            None,
        }

        public enum EDutyShowType
        {
            PlayGame,
            QuestDungeon,
            Contents,
            None
        }

        /// <summary>
        /// Kinds of list rows, one for each of the Duty, Event and QuestDungeonDuty panels.
        /// </summary>
        public enum TaskType
        {
            Duty,
            Event,
            QuestDungeonDuty,
            None
        }

        public CUIListNew CombinedDutyMajorTabList;

        public CUITab CombinedDutyMajorTab;

        public CUIButton CloseButton;

        public CUIPackedSprite DutyEffect;

        public CUIPackedSprite DutyEffectRewardAll;

        public NCombinedDuty.NEvent.Event Event;

        public NCombinedDuty.NDuty.Duty Duty;

        public QuestDungeonDuty QuestDungeonDuty;

        [HideInInspector]
        public CUIListNew UIList;

        public GameObject InputBlockForward;

        public GameObject DutyContentsFrame;

        public GameObject DutyOnlineContentsFrame;

        public CUIButton DutyGetAllButton;

        public CUIButton DutyOnlineInformButton;

        public CUIText DutyResetTime;

        public CUIText DutyOnlineResetTime;

        public CUIListNew DutyUIList;

        public CUIText DutyTitleText;

        public CUIText DutyTitleBGText;

        public GameObject DutyOnlineNotifyIconBG;

        public CUIButton EventGetAllButton;

        public CUIListNew EventUILIst;

        public GameObject QDDutyContentsFrame;

        public CUIButton QDDutyGetAllButton;

        public CUIText QDDutyResetTime;

        public CUIListNew QDDutyUIList;

        public GameObject QDDutyNotifyObject;

        public Reward reward;

        public bool receivingReward;

        public int RewardAllSendCount;

        public Vector3 originScrollLocalPosition;

        public Vector2 originClipOffset;

        public int SaveCompleteCount;

        public bool receivingRewardSort;

        /// <summary>
        /// UITaskList returns this same list instance, so callers that add or remove rows change
        /// the popup's own list.
        /// </summary>
        private List<CombinedDutyListItem> uiTaskList = new List<CombinedDutyListItem>();

        /// <summary>
        /// Rows keyed by a ushort id; dictionary keys are unique, so each id maps to at most one
        /// row.
        /// </summary>
        public Dictionary<ushort, CombinedDutyListItem> dicReward = new Dictionary<ushort, CombinedDutyListItem>();

        public CUIText EmptyMenuText;

        public GameObject EmptyMenuOffUI;

        [HideInInspector]
        public bool isRewardAll;

        public List<CombinedDutyListItem> UITaskList
        {
            get
            {
                return this.uiTaskList;
            }
        }

        [HideInInspector]
        public DutyType Type { get; set; }

        public EEventType EventType { get; set; }

        public EDutyShowType DutyShowType { get; set; }

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
