namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// No client state changes here. The Unity layer handles the result.
	/// </summary>
	class QA_NotRestrictJoin : IPacket
	{
		public QA_NotRestrictJoin()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 회원제한방법 미설정 비동기
				return NCode.Game.Guild.QA_NotRestrictJoin;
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
				// unity layer 에서 처리
			}
		}
	}
}
