/*
 * Asks the server for the player's own weekly rank on release. It sends QA_SelectMurungFromCharNo
 * with the character number and the ranking state's current job and rank types. Nothing is sent
 * when ExistWeekRank is already set, when the stored rank type differs from the shown one, when
 * the shown job is neither the player's job nor 0, or when the popup's CanUseRequest refuses.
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
    class MurungSearchMyRank : NBase.NObject.IHandler
    {
        public MurungSearchMyRank()
        {
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {

            Logic.NFeature.NProperty.WeeklyRanking ranking = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            Logic.NFeature.NProperty.WeeklyRanking.RankingState rankingState = ranking.GetRankingState();

            // The player's job index and character number are read before the checks and used for
            // the job comparison and the request.
            UInt16 nowJobId = Logic.Static.Entity.User.Property.Player.Job.Index.Value;
            UInt64 charNo = Logic.Static.Entity.User.Property.Player.CharNo;

            if (ranking.myCurrentWeeklyRankInfo.ExistWeekRank == true)
            {// 이미 내 랭킹이 존재
                return;
            }
            if (rankingState.CurrentRankType != ranking.myCurrentWeeklyRankInfo.RankType)
            {// 타입이 다르다
                return;
            }

            if (rankingState.CurrentJobType != nowJobId)
            {// 직업이 다르다

                // Job type 0 passes for any player job. For example, a player of job 3 viewing job
                // 0 or 3 gets a request, but one viewing job 5 does not.
                if(rankingState.CurrentJobType != 0)
                {
                    return;
                }
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Only sends when the popup allows a request.
            if (field.RankingPopup.CanUseRequest() == true)
            {
                QA_SelectMurungFromCharNo.Send(charNo,rankingState.CurrentJobType, rankingState.CurrentRankType);
            }
        }
    }
}
