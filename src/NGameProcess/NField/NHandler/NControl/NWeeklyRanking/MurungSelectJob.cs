/*
 * Switches the weekly ranking popup to the job picked from its job selection list. The chosen Job
 * is taken from the UI's Temp.Key and highlighted. The scroll view and Murung avatar displays are
 * cleared, the job type is set from its JobIndex, and the list closes. The rows then come from
 * local data when CheckExistRankData finds them, or else from a QA_SelectMurungFromIndex request
 * if CanUseRequest allows it.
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
    class MurungSelectJob : NBase.NObject.IHandler
    {
        public MurungSelectJob()
        {
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.RankingPopup popup = field.RankingPopup.Control;
            // Temp.Key must hold the tapped entry's Job when this runs, because the direct cast
            // throws for any other type.
            NGameObject.NControl.NRankingPopup.Job selectJob = (NGameObject.NControl.NRankingPopup.Job)UIBase.NComponent.Static.Instance.Temp.Key;

            // Only the new entry is highlighted here. Earlier highlights are reset when
            // MurungSearchJob reopens the list.
            selectJob.OnSelectSprite.Enable();
            Logic.NFeature.NProperty.WeeklyRanking ranking = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();    
            Logic.NFeature.NProperty.WeeklyRanking.RankingState rankingState = ranking.GetRankingState();

            NGameProcess.NField.NFunction.WeeklyRanking.ReSetScrollView();

            NGameProcess.NField.NFunction.RankingPopup.RemoveMurungAvatar();
            NGameProcess.NField.NFunction.RankingPopup.RemoveAvatarInfoUI();

            // SetJobType must come before the check and the request, since both read
            // CurrentJobType. JobIndex is narrowed to UInt16.
            rankingState.SetJobType((UInt16)selectJob.JobIndex);

            popup.ranking.JobSelectList.Disable();
            if (NGameProcess.NField.NFunction.WeeklyRanking.CheckExistRankData(0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType,rankingState.CurrentRankType)) {
                NGameProcess.NField.NFunction.WeeklyRanking.SetRankingList(0x01, 0x00, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType, rankingState.CurrentRankType);
            }
            else
            {
                if (field.RankingPopup.CanUseRequest() == true)
                {
                    // Unlike MurungTab and MurungSearchJob, which request job 0, this requests the
                    // selected job type.
                    QA_SelectMurungFromIndex.Send(rankingState.CurrentRankType, rankingState.CurrentJobType, 0x02, 0);
                }
            }
            NGameProcess.NField.NFunction.WeeklyRanking.ChangeSelectJob();
        }
    }
}
