namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Raises a success event only. No local data changes.
	/// </summary>
	class QA_ChangeMark : IPacket
	{
		public QA_ChangeMark()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 문장 신청 비동기
				return NCode.Game.Guild.QA_ChangeMark;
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
				// 길드 문장 신청 성공
				Logic.NEvent.Static.GameGuild.OnChangeMarkSuccess();
			}
		}
	}
}
