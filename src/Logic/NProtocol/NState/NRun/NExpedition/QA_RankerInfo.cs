/*
 * Handles one ranker's details for an expedition. After a successful ack it reads the ranking
 * type, expedition index, character number and a flag, then builds a view and a costume view from
 * the rest of the packet. It stores them in the damage or restore ranker table, keyed by
 * expedition index, and raises the refresh event.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_RankerInfo : IPacket
	{
		public QA_RankerInfo()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 랭커 정보 비동기
				return NCode.Game.Expedition.QA_RankerInfo;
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
				// 타입
				int type;
				// A type that matches neither ranker kind stores nothing, yet the refresh event
				// below still fires for the expedition index.
				read = reader.Read(out type); Swift.Infra.Trace.Assert(read == true);
				// 원정대 번호
				int expeditionIndex;
				read = reader.Read(out expeditionIndex); Swift.Infra.Trace.Assert(read == true);
				// charNo
				ulong charNo;
				read = reader.Read(out charNo); Swift.Infra.Trace.Assert(read == true);
				// sex - flag
				uint flag;
				read = reader.Read(out flag); Swift.Infra.Trace.Assert(read == true);
				// The view constructor consumes bytes from the reader. It must therefore run after
				// the flag read and before the costume view deserializes.
				NConfig.UserView.Info userViewInfo = new NConfig.UserView.Info();
				// 뷰
				userViewInfo.view = new NFeature.View(charNo, flag, reader);
				// 코스튬 뷰
				userViewInfo.suitView.Deserialize(reader);
				// 원정대 랭커 등록
				NFeature.User user = Logic.Static.Entity.User;
				// 피해랭킹
				if (type == (int)CN_Ranker.ERankerType.EDamageRanker)
				{
					// Removing first means Add replaces an earlier ranker for the same expedition
					// index instead of meeting a key already present.
					user.Expedition.DamageRankerTree.Remove(expeditionIndex);
					user.Expedition.DamageRankerTree.Add(expeditionIndex, userViewInfo);
				}
				// 회복랭킹
				else if (type == (int)CN_Ranker.ERankerType.ERestoreRanker)
				{
					user.Expedition.PotionRankerTree.Remove(expeditionIndex);
					user.Expedition.PotionRankerTree.Add(expeditionIndex, userViewInfo);
				}
				// ok
				Logic.NEvent.Static.GameExpedition.OnRankerRefreash(expeditionIndex);
			}

		}
	}
}
