/*
 * Toggles the job filter list of the ranking popup. Closing the list resets the filter to job 0
 * and reloads the list for the current search type. Opening it highlights the entry for the
 * current job.
 */
using NGameObject.NControl.NRankingPopup;
using Logic.NPerform.NGame.NRanking;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class SearchJob : NBase.NObject.IHandler
	{
		public SearchJob()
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
			Logic.NFeature.NProperty.Ranking ranking = Logic.NFeature.
					NProperty.Ranking.GetRanking();
			Logic.NFeature.NProperty.Ranking.RankingState rankingState =
					ranking.GetRankingState();
			// An active and enabled list counts as open, so this press closes it.
			if (control.ranking.JobSelectList.isActiveAndEnabled)
			{
				control.ranking.JobSelectList.Disable();
				global::NGameProcess.NField.NFunction.Ranking.ReSetScrollView();
				// Job type 0 works as no filter, which SearchMyRank also accepts for any job.
				rankingState.CurrentJobType = 0;
				if (rankingState.CurrentSearchType == 0)
				{
					// For search type 0, rows already held for the first page are shown. Otherwise
					// a range request for search type 0 and job 0 is sent, if the popup allows a
					// request.
					if (global::NGameProcess.NField.NFunction.Ranking.CheckExistRankData(
								0L, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, 0))
					{
						global::NGameProcess.NField.NFunction.Ranking.SetRankingList(
								1, 0L, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankingState.CurrentJobType);
					}
					else if (field.RankingPopup.CanUseRequest())
					{
						QA_SelectRangeFromIndex.Send(
								0, 0, 2, 0L);
					}
					control.ranking.JobSelectList.Disable();
				}
				else if (rankingState.CurrentSearchType == 1)
				{
					// For search types 1 and 2 the friend or guild data held locally is sorted
					// again and shown from offset 0; no request is sent.
					global::NGameProcess.NField.NFunction.Ranking.SortFriendData();
					global::NGameProcess.NField.NFunction.Ranking.SetFriendScrollView(0L);
				}
				else if (rankingState.CurrentSearchType == 2)
				{
					global::NGameProcess.NField.NFunction.Ranking.SortGuildData();
					global::NGameProcess.NField.NFunction.Ranking.SetGuildScrollView(0L);
				}
				// The job selection display is updated on every close path, including search types
				// other than 0 to 2.
				global::NGameProcess.NField.NFunction.Ranking.ChangeSelectJob();
				return;
			}
			control.ranking.JobSelectList.Enable();
			// Only the entry whose JobIndex equals the current job type shows its selection
			// sprite.
			foreach (UIBase.NComponent.NList.ListItem current in control.ranking.JobSelectList.ListItem)
			{
				Job job = (Job)(object)current.Item;
				if (rankingState.CurrentJobType == job.JobIndex)
				{
					job.OnSelectSprite.Enable();
				}
				else
				{
					job.OnSelectSprite.Disable();
				}
			}
		}
	}
}
