/*
 * Handles the expedition ranking list. After a successful ack it reads an error flag. If the flag
 * is set, it reports it through the ranking-open event without reading more. Otherwise it reads a
 * count, then that many entries of character number, name, damage and potion, merging each into
 * the user's expedition through InsertAndUpdate. It then raises the same event with the flag
 * false.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_RankingOpen : IPacket
	{
		public QA_RankingOpen()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 랭킹 동기
				return NCode.Game.Expedition.QA_RankingOpen;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				// success
				if (false == ack.Success)
				{
					return;
				}
				bool r, error;
				// is error
				r = reader.Read(out error); Swift.Infra.Trace.Assert(read == r);
				if (true == error)
				{
					Logic.NEvent.Static.GameExpedition.OnRankingOpen(error);
					return;
				}
				// 숫자
				int count;
				// A count of zero or less skips the loop, so the event is raised with no ranking
				// merged.
				r = reader.Read(out count); Swift.Infra.Trace.Assert(read == r);

				// 피해 랭커 갱신
				NFeature.User user = Logic.Static.Entity.User;
				NFeature.NProperty.Expedition expedition = user.Expedition;
				// 랭킹
				for (int i = 0; i < count; ++i)
				{
					NFeature.NProperty.Expedition.Ranking ranking = new NFeature.NProperty.Expedition.Ranking();
					// 캐릭터 번호
					r = reader.Read(out ranking.charNo);
					// 캐릭터 이름
					r = reader.Read(out ranking.charName);
					// 피해
					r = reader.Read(out ranking.damage);
					// 회복
					r = reader.Read(out ranking.potion);

					// 갱신
					expedition.InsertAndUpdate(ranking);
				}
				// OK
				Logic.NEvent.Static.GameExpedition.OnRankingOpen(error);
			}
		}
	}
}
