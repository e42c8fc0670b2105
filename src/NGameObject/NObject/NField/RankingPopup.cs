/*
 * Gates ranking requests and switches between the level-total and Murung ranking views.
 * CanUseRequest reads the field's RankingPopup control state and the server tick, and checks them
 * against lastSendTick. SetViewType stores the view and activates the matching detail object on
 * the control.
 */
using System.Collections.Generic;
using Swift;
using Logic.NConfig;
using Logic.NTable.NDynamic;
using NGameObject.NControl;
using Logic.NFeature.NProperty;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class RankingPopup : AObjectControl
        {
            public NGameObject.NControl.RankingPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.RankingPopup;
                }
            }
            public List<Creature> creatureList;
            private RankingViewType rankingViewType = RankingViewType.LevelTotal;
            /// <summary>
            /// Returns false and loads the ranking notice when a search is in progress or the wait
            /// has not passed. Example: with lastSendTick 1000, a wait of 3000 and ServerTick 3500,
            /// the interval is 2500, which is at most 3000, so the result is false. At 4500 the
            /// interval is 3500 and the result is true. CanUseRequest does not update lastSendTick
            /// itself.
            /// </summary>
            public bool CanUseRequest()
			{
                Field field = Static.Instance.Field;
                bool canRequest = true;

                if (field.RankingPopup.Control.GetNetState() == NGameObject.NControl.RankingPopup.EState.Searching)
                {
                    canRequest = false;
                }

                ulong currTick = Logic.Static.Entity.ServerTick;
                ulong intervalTick = currTick - lastSendTick;
                if (intervalTick <= (ulong)Logic.NConfig.Static.NLogic.Auction.RequestWaitTimeLength || !canRequest)
                {
                    NGameProcess.NField.NFunction.RankingPopup.LoadRankingNotice();
                    return false;
                }

                return true;
			}

            public ulong lastSendTick { set; get; }
            public RankingPopup()
            {
                // Starting at 0 makes the first interval equal the current server tick.
                this.lastSendTick = 0;
            }

            
            /// <summary>
            /// Only LevelTotal and Murung activate a detail object; the stored type still changes
            /// for any value.
            /// </summary>
            public void SetViewType(RankingViewType type) 
            {
                rankingViewType = type;
                if (rankingViewType == RankingViewType.LevelTotal)
                {
                    Control.rankingDetail.gameObject.SetActive(true);
                }
                else if (rankingViewType == RankingViewType.Murung)
                {
                    Control.murungRankingDetail.gameObject.SetActive(true);
                }
            }

            public RankingViewType GetViewType() 
            {
                return rankingViewType;
            }
            
            public enum RankingViewType
            {
                LevelTotal,
                Murung
            }
        }
    }
}
