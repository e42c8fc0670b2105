namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Adds a run to the participation tree. Add throws if the index is already present, unlike the
	/// update path.
	/// </summary>
	class SN_InsertExpedition : IPacket
	{
		public SN_InsertExpedition()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 서버추가 알림
				return NCode.Game.Expedition.SN_InsertExpedition;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// index
			int index;
			read = reader.Read(out index);
			// 성공 횟수
			int successCount;
			read = reader.Read(out successCount); Swift.Infra.Trace.Assert(read == true);
			// 참여 중인 원정대 보기
			NFeature.User user = Logic.Static.Entity.User;
			// 플레이 중인 원정대 보기
			NFeature.NProperty.Expedition expedition = user.Expedition;
			// 참여 중인 원정대 정보 갱신
			NFeature.NProperty.Expedition.ExpeditionDungeon expeditionDungeon = new NFeature.NProperty.Expedition.ExpeditionDungeon();
			expeditionDungeon.index = index;
			expeditionDungeon.success = successCount;
			expedition.ExpeditionDungeonTree.Add(index, expeditionDungeon);
		}
	}
}
