/*
 * Applies a job picked from the ranking job filter list. It highlights the entry, stores its index
 * as the current job type, closes the list and reloads the rankings for the current search type.
 */
using Logic.NPerform.NGame.NRanking;
using NGameObject.NControl.NRankingPopup;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class SelectJob : NBase.NObject.IHandler
	{
		public SelectJob()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.RankingPopup control = field.RankingPopup.Control;
			// The picked entry comes from the shared UI temp key and is cast straight to Job.
			Job job = (Job)UIBase.NComponent.Static.Instance.Temp.Key;
			job.OnSelectSprite.Enable();
			Logic.NFeature.NProperty.Ranking ranking =
					Logic.NFeature.NProperty.Ranking.GetRanking();
			Logic.NFeature.NProperty.Ranking.RankingState rankingState = ranking.GetRankingState();
			rankingState.CurrentJobType = job.JobIndex;
			control.ranking.JobSelectList.Disable();
			// For search type 0, first-page rows for the new job are shown if they are already
			// held. Otherwise a range request is sent with the current search and job type, if
			// allowed.
			if (rankingState.CurrentSearchType == 0)
			{
				if (global::NGameProcess.NField.NFunction.
						Ranking.CheckExistRankData(
							0L, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType))
				{

					global::NGameProcess.NField.NFunction.
						Ranking.SetRankingList(
							1, 0L, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType);
				}
				else if (field.RankingPopup.CanUseRequest())
				{
					QA_SelectRangeFromIndex.Send(
							rankingState.CurrentSearchType, rankingState.CurrentJobType, 2, 0L);
				}
			}
			else if (rankingState.CurrentSearchType == 1)
			{
				// For search types 1 and 2 the scroll view is reset and rebuilt from offset 0
				// using local data, without the sorting step that SearchJob does.
				global::NGameProcess.NField.NFunction.Ranking.ReSetScrollView();
				global::NGameProcess.NField.NFunction.Ranking.SetFriendScrollView(0L);
			}
			else if (rankingState.CurrentSearchType == 2)
			{
				global::NGameProcess.NField.NFunction.Ranking.ReSetScrollView();
				global::NGameProcess.NField.NFunction.Ranking.SetGuildScrollView(0L);
			}
			// The job selection display is refreshed for every search type.
			global::NGameProcess.NField.NFunction.Ranking.ChangeSelectJob();
		}
	}
}
