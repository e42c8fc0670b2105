namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Raises a success event only. No local data changes.
	/// </summary>
	class QA_ChangeDescription : IPacket
	{
		public QA_ChangeDescription()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 모집공고 신청 비동기
				return NCode.Game.Guild.QA_ChangeDescription;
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
				// 길드 모집공고 신청 성공
				Logic.NEvent.Static.GameGuild.OnChangeDescriptionSuccess();
			}
		}
	}
}
