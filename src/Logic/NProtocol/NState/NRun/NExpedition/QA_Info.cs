namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Loads the run table and its refresh data, in that wire order, then raises OnInfo.
	/// </summary>
	class QA_Info : IPacket
	{
		public QA_Info()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정 정보 요청 동기
				return NCode.Game.Expedition.QA_Info;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
				// 원정 정보
				NTable.NDynamic.Expedition.Deserialize(reader);
				// 원정 갱신 정보
				NTable.NDynamic.Expedition.DeserializeRefreshData(reader);
				// OK
				Logic.NEvent.Static.GameExpedition.OnInfo();
			}
		}
	}
}
