/*
 * Shows a ranking popup that holds ranking sections and a network search state. LateUpdate shows
 * the ranking's searching progress object while the state is Searching and hides it on Complate.
 * In Open it leaves the object as it is. SetBackButton is empty, so nothing is pushed for back
 * input.
 */
using UnityEngine;

using NGameObject.NControl;

using NGameProcess.NField.NFunction;

using UIBase;
using UIBase.NComponent;

using UIBase.NObject;
using UIBase.NObject.NList;

namespace NGameObject.NControl
{
    public class RankingPopup : IControl
    {
        public enum EState {
            Open,
            Searching,
            Complate
        }

        public NControl.NRankingPopup.Ranking ranking;
        public NControl.NRankingPopup.RankingDetail rankingDetail;
        public NControl.NRankingPopup.MurungRankingDetail murungRankingDetail;

        public EState state = EState.Open;

        public override void SetBackButton()
        {
        }

        /// <summary>
        /// Only stores the state; LateUpdate applies it to the progress object on the frame's late
        /// update.
        /// </summary>
        public void SetNetState(EState state)
        {
            this.state = state;
        }

        public EState GetNetState() {
            return state;
        }

        public void LateUpdate() {
            if (state == EState.Searching)
            {
                this.ranking.SearchingProgress.SetActive(true);
            }
            else if (state == EState.Complate) {
                this.ranking.SearchingProgress.SetActive(false);
            }
        }
    }
}
