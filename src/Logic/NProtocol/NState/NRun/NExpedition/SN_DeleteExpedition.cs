namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Drops a run from the participation tree. Removing an absent index has no effect.
	/// </summary>
	class SN_DeleteExpedition : IPacket
	{
		public SN_DeleteExpedition()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 서버삭제 알림
				return NCode.Game.Expedition.SN_DeleteExpedition;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// index
			int index;
			read = reader.Read(out index); Swift.Infra.Trace.Assert(read == true);
			// 참여 중인 원정대 보기
			NFeature.User user = Logic.Static.Entity.User;
			// 플레이 중인 원정대 보기
			NFeature.NProperty.Expedition expedition = user.Expedition;
			// 참여 중인 원정대 정보 갱신
			expedition.ExpeditionDungeonTree.Remove(index);
		}
	}
}
