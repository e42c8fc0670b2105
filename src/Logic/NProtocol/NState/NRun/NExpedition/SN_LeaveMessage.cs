namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Leave notice carrying the world number, the leader name and the place.
	/// </summary>
	class SN_LeaveMessage : IPacket
	{
		public SN_LeaveMessage()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 퇴장 알림
				return NCode.Game.Expedition.SN_LeaveMessage;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 월드 번호
			long worldNo;
			read = reader.Read(out worldNo);
			// 캐릭터 이름
			string leaderName;
			read = reader.Read(out leaderName);
			// 장소
			int place;
			read = reader.Read(out place); Swift.Infra.Trace.Assert(read == true);
			// 원정대 퇴장 알림
			Logic.NEvent.Static.GameExpedition.OnLeaveMessage(worldNo, leaderName, place);
		}
	}
}
