/*
 * Drives the elite dungeon list screen: it holds scene references for the dungeon list, buttons
 * and info texts. Each LateUpdate refreshes the challenge area for the selected list entry. That
 * refresh reads the user's elite dungeon ticket count and the selected dungeon's end time. It then
 * shows either the ticket count or a minutes-and-seconds countdown to that end time, measured
 * against server time.
 */
using System;
using NBase.NObject.NFlyweight;
using NProperty = Logic.NFeature.NProperty;
using UIBase.NComponent.NList;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NEliteDungeon;
using NGameProcess.NField;
using UnityEngine;


namespace NGameObject.NControl
{
    public class EliteDungeon : IControl
    {
        public CUIListNew DungeonList;
        public GameObject BtnMoveObject;
        public CUIButton BtnLeftMove;
		public CUIButton BtnRightMove;
        public CUIButton BtnCreate;
        public GameObject BtnCreateDisableObject;
        public CUIButton BtnEnter;
        public GameObject BtnEnterDisableObject;
		public CUIButton BtnBooty;
        public CUIButton BtnClose;
        public CUISprite BossIcon;

        public CUIText Name;

        public CUIText Level;
        public CUIText RecommendLevel;
        public CUIText FightingPower;
        public CUIText BossName;
        public CUIText DropItem;
        public CUIText Tip;
        public CUIText ChallengeDesc;

        public GameObject RemainTimeObject;
        public CUIText RemainTime;

        public GameObject RemainTicketObject;
        public CUIText Challenge;

        public NGameObject.NControl.NEliteDungeon.WarnningPopup WarnningPopup;

        public ushort CurrentListItemIndex { get; set; }

        /// <summary>
        /// Returns null when the list has no entry at index or when the entry's Item is not a
        /// DungeonInfo.
        /// </summary>
        public NGameObject.NControl.NEliteDungeon.DungeonInfo GetListItem(int index)
        {
            var listItem = DungeonList.Search(index);
            if (null == listItem)
                return null;

            return listItem.Item as NGameObject.NControl.NEliteDungeon.DungeonInfo;
        }

        void LateUpdate()
        {
            // Runs every frame and returns early when CurrentListItemIndex has no DungeonInfo
            // entry, leaving the last shown texts in place.
            var listItem = GetListItem(CurrentListItemIndex);
            if (null == listItem)
                return;

            var savedTicket = 0;
            NProperty.Ticket.TicketData ticketData;
            // A missing ticket entry leaves savedTicket at 0, so the label reads "x 0".
            var result = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue((byte)NProperty.Ticket.Type.EliteDungeon, out ticketData);
            if (result)
                savedTicket = ticketData.count;

            NProperty.Elite elite = Logic.Static.Entity.User.Property.Elite;
            var eliteDungeonTree = elite.EliteDungeonTree;
            NProperty.Elite.EliteDungeon eliteDungeon;
            long remainTime = 0L;

            // remainTime stays 0 when the dungeon has no entry or server time has reached
            // endDateTime; both cases show the ticket count.
            var findResult = eliteDungeonTree.TryGetValue(listItem.Flyweight.Index.Value, out eliteDungeon);
            if (findResult)
            {
                DateTime remainServerTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

                if (remainServerTime < eliteDungeon.endDateTime)
                {
                    // Difference in DateTime ticks (100 ns each), turned back into a TimeSpan
                    // below.
                    remainTime = eliteDungeon.endDateTime.Ticks - remainServerTime.Ticks;
                }
            }

            if (remainTime == 0)
            {
                RemainTimeObject.SetActive(false);
                RemainTicketObject.SetActive(true);

                var chankDescMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EliteDungeon_RemainTicket_Desc");
                var challengeMessage = "x " + savedTicket;

                ChallengeDesc.SetText(chankDescMessage);
                Challenge.SetText(challengeMessage);
            }
            else
            {
                TimeSpan remainTimeSpan = new TimeSpan(remainTime);
                // Minutes are not capped at 59, and neither value is zero-padded. Example: 125.3 s
                // left gives minutes 2 and seconds (int)(5.3 + 1) = 6, shown as "2 : 6".
                var minutes = (int)(remainTimeSpan.TotalSeconds / 60f);
                var seconds = (int)(remainTimeSpan.TotalSeconds % 60f + 1f);  //초를 올려준다.
                // After the +1, seconds is at least 1, so this branch runs whenever remainTime is
                // positive.
                if (seconds != 0)
                {
                    RemainTimeObject.SetActive(true);
                    RemainTicketObject.SetActive(false);

                    var descMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EliteDungeon_RemainTime_Desc");
                    var timeMessage = minutes + " : " + seconds;

                    ChallengeDesc.SetText(descMessage);
                    RemainTime.SetText(timeMessage);
                }
            }
        }

        override public void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }

        override public void SetTutorial()
        {
        }

        public enum EnterType
        {
            Create,      //팀생성
            QuickEnter   //빠른입장  
        }

        public EnterType EEnterType;
    } // class EliteDungeon

} // namespace NGameObject.NControl
