namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// No client state changes here. The Unity layer handles the result.
	/// </summary>
	class QA_CheckNotConnectLeader : IPacket
	{
		public QA_CheckNotConnectLeader()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 미접속 체크 비동기
				return NCode.Game.Guild.QA_CheckNotConnectLeader;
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
