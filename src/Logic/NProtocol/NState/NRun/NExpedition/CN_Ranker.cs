namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Ranker kinds of the expedition ranking, as the type field of QA_RankerInfo carries them.
	/// </summary>
	public class CN_Ranker
	{
		public enum ERankerType
		{
			EDamageRanker,		// 피해랭킹
			ERestoreRanker,		// 회복랭킹
		}
	}
}
