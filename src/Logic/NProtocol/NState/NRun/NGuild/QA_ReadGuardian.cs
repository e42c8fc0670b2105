namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Guardian values. Only the last read result is checked before the event.
	/// </summary>
	class QA_ReadGuardian : IPacket
	{
		public QA_ReadGuardian()
		{
		}

		public uint Code
		{
			get
			{
				// S -> C
				// 수호신생상 값 보기
				return NCode.Game.Guild.QA_ReadGuardian;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool r;
			// 문장 수호신
			int enlistment;
			r = reader.Read(out enlistment);
			// 상점 수호신
			int shop;
			r = reader.Read(out shop);
			// 길드대전 수호신
			int pvp;
			r = reader.Read(out pvp);
			if (true != r)
			{
				return;
			}
			// logic
			Logic.NEvent.Static.GameGuild.OnReadGuardian(enlistment, shop, pvp);
		}
	}
}
