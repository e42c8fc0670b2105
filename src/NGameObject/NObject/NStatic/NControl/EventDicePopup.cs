/*
 * Stores the dice event popup's control accessor, the reward to show and the time linked to it.
 * Until set, these start at DateTime.MinValue and null.
 */
using System;

namespace NGameObject.NObject.NStatic.NControl
{
    public class EventDicePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public EventDicePopup()
        {

        }

        /// <summary>
        /// EventDicePopup.cs
        /// </summary>
        public NGameObject.NControl.EventDicePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.EventDicePopup;
            }
        }

        public DateTime RewardShowTime
        {
            get;
            set;
        }

        public Logic.NFeature.NProperty.EventDiceReward.Reward Reward
        {
            get;
            set;
        }
    }
}
