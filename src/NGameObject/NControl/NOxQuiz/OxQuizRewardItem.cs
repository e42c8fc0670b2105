/*
 * Holds one list row with two OxQuizItem slots. init hides both slots and resets their data flags.
 * setData fills the first free slot, opening it and returning true, and returns false when both
 * are taken so OxQuizRewardInfo starts a new row.
 */
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NOxQuiz
{
    public class OxQuizRewardItem : UIBase.NObject.NList.UIListItem
    {
        public GameObject thisObject;
        public OxQuizItem ItmeA;
        public OxQuizItem ItmeB;

        /// <summary>
        /// Slots stay hidden after this until setData opens one.
        /// </summary>
        public void init()
        {
            this.ItmeA.close();
            this.ItmeB.close();

            this.ItmeA.init();
            this.ItmeB.init();
        }

        public void open()
        {
            this.thisObject.SetActive(true);
        }

        public void close()
        {
            this.thisObject.SetActive(false);
        }

        /// <summary>
        /// ItmeA is always tried before ItmeB; a slot whose item lookup failed keeps setData false
        /// and is reused by the next reward.
        /// </summary>
        public bool setData(Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Flyweight.RewardSub rewardData)
        {
            if (!this.ItmeA.setData)
            {
                this.ItmeA.open();
                this.ItmeA.rewardData(rewardData);
                return true;
            }
            else if (!this.ItmeB.setData)
            {
                this.ItmeB.open();
                this.ItmeB.rewardData(rewardData);
                return true;
            }

            return false;
        }
    }
}
