/*
 * Holds what a quest list row needs: a select button, active and idle title texts, idle and active
 * variants of its icons and frames, and an alarm button with a dummy object. It also holds the
 * running task and task table entry the row is for. It has no logic of its own, so other code
 * toggles the paired objects and reads RunTask and TaskFlyweight.
 */
using Logic;
using Swift;
using Swift.Infra;
using UIBase.NComponent;

using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NQuestMenu
{
    public class QuestItem : UIListItem
    {
        public CUIButton SelectButton;

        public CUIText ActiveTitleText;
        public CUIText IdleTitleText;

        public GameObject WaitIcon;
        public GameObject ProcessIcon;

        public GameObject IdleEpicIcon;
        public GameObject IdleNormalIcon;

        public GameObject ActiveEpicIcon;
        public GameObject ActiveNormalIcon;

        public GameObject IdleProcessFrame;
        public GameObject IdleWaitFrame;

        public GameObject ActiveProcessFrame;
        public GameObject ActiveWaitFrame;

        public GameObject IdleEventIcon;
        public GameObject ActiveEventIcon;

        public CUIButton AlarmButton;
        public GameObject AlarmDummy;

		public Logic.NFeature.NProperty.Quest.Task RunTask { get; set; }
		public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight TaskFlyweight { get; set; }
    }
}
