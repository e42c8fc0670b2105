/*
 * Handles a tap on one of the weekly ranking popup's Murung tabs. The integer in the UI's Temp.Key
 * both selects the tab and serves as the rank type. The job list is closed if open, and if the
 * rank type is unchanged nothing more happens. Otherwise the displays are cleared, the rank type
 * is stored with the job type reset to 0, and the rows are taken from local data or requested with
 * QA_SelectMurungFromIndex when CanUseRequest allows it.
 */
using System;
using UnityEngine;
using UIBase.NComponent;
using Swift.Infra.NLanguage;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NControl.NRankingPopup;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NPerform.NGame.NUser;
using ClientLogic.Table.NFlyweight.NSlang;
using Logic.NPerform.NGame.NItem;
using Logic.NPerform.NGame.NWeeklyRanking;

namespace NGameProcess.NField.NHandler.NControl.NWeeklyRanking
{
    /// <summary>
    /// 무룽 탭 버튼
    /// </summary>
    public class MurungTab : NBase.NObject.IHandler
    {

        public MurungTab()
        {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            // Temp.Key must be a boxed int for this unboxing to work. The same number is cast to
            // MurungETab for the tab and to Int16 for the rank type, so tab values and rank types
            // must match.
            int key = (int)UIBase.NComponent.Static.Instance.Temp.Key;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The tab is switched even when the rank type turns out to be unchanged below.
            field.RankingPopup.Control.ranking.SetMurungTab((NGameObject.NControl.NRankingPopup.Ranking.MurungETab)key);
            // 지금 타입이랑 다른지 검사하고 다르면 다시 검색한다.
            Logic.NFeature.NProperty.WeeklyRanking ranking = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();    
            Logic.NFeature.NProperty.WeeklyRanking.RankingState rankingState = ranking.GetRankingState();
            

            if (field.RankingPopup.Control.ranking.JobSelectList.isActiveAndEnabled)
            {
                field.RankingPopup.Control.ranking.JobSelectList.Disable();
            }

            // This comparison comes after the tab and list updates. Re-tapping the current tab
            // therefore still closes the list but keeps the loaded rows and the selected job.
            if (rankingState.CurrentRankType == key)
            {// 클릭한 곳과 현재 타입이 같으면 다시 갱신 할 필요 없음.
                return;
            }

            NGameProcess.NField.NFunction.WeeklyRanking.ReSetScrollView();

            NGameProcess.NField.NFunction.RankingPopup.RemoveMurungAvatar();
            NGameProcess.NField.NFunction.RankingPopup.RemoveAvatarInfoUI();

            // Both setters must run before CheckExistRankData, which reads CurrentRankType and
            // CurrentJobType.
            rankingState.SetRankType((Int16)key);
            rankingState.SetJobType(0);
            // 타입 바꼇으니 리셋. 직업은 다시 0으로.
            if (NGameProcess.NField.NFunction.WeeklyRanking.CheckExistRankData(0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType, rankingState.CurrentRankType))
            {
                NGameProcess.NField.NFunction.WeeklyRanking.SetRankingList(0x01, 0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType, rankingState.CurrentRankType);
            }
            else
            {
                if (field.RankingPopup.CanUseRequest() == true)
                {
                    // key and 0 are passed directly. After the setters above, they equal
                    // CurrentRankType and CurrentJobType.
                    QA_SelectMurungFromIndex.Send(key, 0, 0x02, 0);
                }
            }

            NGameProcess.NField.NFunction.WeeklyRanking.ChangeSelectJob();
        }
    }
}
