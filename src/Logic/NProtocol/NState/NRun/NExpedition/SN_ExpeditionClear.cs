namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Clear notice that carries the number of mailbox items unlocked.
	/// </summary>
	class SN_ExpeditionClear : IPacket
	{
		public SN_ExpeditionClear()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 클리어 결과 알림
				return NCode.Game.Expedition.SN_ExpeditionClear;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 풀린 사서함 수
			int mailCount;
			read = reader.Read(out mailCount); Swift.Infra.Trace.Assert(read == true);
			// 원정대 클리어 알림
			Logic.NEvent.Static.GameExpedition.OnClear(mailCount);
		}
	}
}
