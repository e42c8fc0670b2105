/*
 * Toggles the weekly ranking popup's job selection list on release. If the list is showing,
 * closing it resets the view to job type 0: the scroll view, Murung avatar and avatar info UI are
 * cleared, and the rows come from local data when CheckExistRankData finds them. If no local data
 * exists, they are requested with QA_SelectMurungFromIndex when the popup's CanUseRequest allows
 * it. If the list is hidden, it is shown with only the entry for the current job type highlighted.
 * RankingState is the shared state that every ranking handler here reads and writes.
 */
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
    class MurungSearchJob : NBase.NObject.IHandler
    {
        public MurungSearchJob()
        {
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.RankingPopup popup = field.RankingPopup.Control;
            Logic.NFeature.NProperty.WeeklyRanking ranking = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            Logic.NFeature.NProperty.WeeklyRanking.RankingState rankingState = ranking.GetRankingState();
            

            // An open list means the player is backing out of a job choice, so the job filter is
            // dropped.
            if (popup.ranking.JobSelectList.isActiveAndEnabled)
            {// 전체 탭 닫기
                popup.ranking.JobSelectList.Disable();

                NGameProcess.NField.NFunction.WeeklyRanking.ReSetScrollView();

                NGameProcess.NField.NFunction.RankingPopup.RemoveMurungAvatar();
                NGameProcess.NField.NFunction.RankingPopup.RemoveAvatarInfoUI();

                // Job type 0 is the value MurungTab also resets to. MurungSearchMyRank accepts it
                // for any player job.
                rankingState.SetJobType(0);

                // Local data is used when present. Only when it is missing is a server request
                // sent, and only if CanUseRequest allows it.
                if (NGameProcess.NField.NFunction.WeeklyRanking.CheckExistRankData(0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, 0, rankingState.CurrentRankType))
                {
                    NGameProcess.NField.NFunction.WeeklyRanking.SetRankingList(1, 0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType, rankingState.CurrentRankType);
                }
                else
                {
                    if (field.RankingPopup.CanUseRequest() == true)
                    {
                        QA_SelectMurungFromIndex.Send(rankingState.CurrentRankType, 0, 0x02, 0);
                    }
                }

                popup.ranking.JobSelectList.Disable();
                NGameProcess.NField.NFunction.WeeklyRanking.ChangeSelectJob();
            }
            else
            {// 탭 초기화, 이미지도 초기화.
                
                popup.ranking.JobSelectList.Enable();
                // Each list item's Item is cast directly to Job, so the list must hold only Job
                // entries.
                foreach (UIBase.NComponent.NList.ListItem script in popup.ranking.JobSelectList.ListItem)
                {
                    NGameObject.NControl.NRankingPopup.Job selectScript = (NGameObject.NControl.NRankingPopup.Job)script.Item;
                    // The highlight follows CurrentJobType. With job type 0, only an entry whose
                    // JobIndex is 0 lights up, and every other highlight is turned off.
                    if (rankingState.CurrentJobType == selectScript.JobIndex)
                    {
                        selectScript.OnSelectSprite.Enable();
                    }
                    else
                    {
                        selectScript.OnSelectSprite.Disable();
                    }
                }
            }
        }
    }
}
