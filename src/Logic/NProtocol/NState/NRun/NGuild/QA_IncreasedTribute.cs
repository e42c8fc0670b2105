namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Guardian update with no ack. It stops only if the first read fails. Later read failures are
	/// not checked.
	/// </summary>
	class QA_IncreasedTribute : IPacket
	{
		public QA_IncreasedTribute()
		{
		}

		public uint Code
		{
			get
			{
				// S -> C
				// 길드 수호신 증가
				return NCode.Game.Guild.QA_IncreasedTribute;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool r;
			// 문장 수호신
			int enlistment;
			r = reader.Read(out enlistment);
			if (true != r)
			{
				return;
			}
			// 상점 수호신
			int shop;
			r = reader.Read(out shop);
			// 길드대전 수호신
			int pvp;
			r = reader.Read(out pvp);
			// logic
			Logic.NEvent.Static.GameGuild.OnUpdateGuardian(enlistment, shop, pvp);
		}
	}
}
