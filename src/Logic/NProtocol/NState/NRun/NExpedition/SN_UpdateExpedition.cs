namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Updates the success count of a known run. An unknown index asserts and leaves the tree
	/// unchanged.
	/// </summary>
	class SN_UpdateExpedition : IPacket
	{
		public SN_UpdateExpedition()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 갱신 알림
				return NCode.Game.Expedition.SN_UpdateExpedition;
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
			// 원정대 정보
			NFeature.NProperty.Expedition.ExpeditionDungeon dungeon = null;
			// TryGetValue
			bool getValue = expedition.ExpeditionDungeonTree.TryGetValue(index, out dungeon);
			if (false == getValue)
			{
				Swift.Infra.Trace.Assert(false);
				return;
			}
			// 참여 중인 원정대 정보 갱신
			dungeon.success = successCount;
		}
	}
}
