namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Entry notice that passes the leader name and opened place to the UI.
	/// </summary>
	class SN_EnterMessage : IPacket
	{
		public SN_EnterMessage()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 입장 알림
				return NCode.Game.Expedition.SN_EnterMessage;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 캐릭터 이름
			string leaderName;
			read = reader.Read(out leaderName);
			// 개방된 곳
			int openPlace;
			read = reader.Read(out openPlace); Swift.Infra.Trace.Assert(read == true);
			// 원정대 난입 알림
			Logic.NEvent.Static.GameExpedition.OnEnterMessage(leaderName, openPlace);
		}
	}
}
