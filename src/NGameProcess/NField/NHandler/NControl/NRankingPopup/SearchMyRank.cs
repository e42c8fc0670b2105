/*
 * Requests the ranking range around the user's character. This happens only for search type 0 and
 * only when the job filter is 0 or the user's own job; every other case does nothing.
 */
using Logic.NPerform.NGame.NRanking;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class SearchMyRank : NBase.NObject.IHandler
	{
		public SearchMyRank()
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
			Logic.NFeature.NProperty.Ranking ranking = Logic.NFeature.
					NProperty.Ranking.GetRanking();
			Logic.NFeature.NProperty.Ranking.RankingState rankingState =
					ranking.GetRankingState();
			ushort job = Logic.Static.Entity.User.Property.Player.Job.Index.Value;
			ulong charNo = Logic.Static.Entity.User.Property.Player.CharNo;
			if (rankingState.CurrentSearchType == 0)
			{
				if (rankingState.CurrentJobType == 0 || rankingState.CurrentJobType == job)
				{
					NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
					// The request also depends on the popup allowing one.
					if (field.RankingPopup.CanUseRequest())
					{
						QA_SelectRangeFromCharNo.Send(charNo, rankingState.CurrentJobType);
					}
				}
			}
		}
	}
}
