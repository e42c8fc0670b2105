namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Handles the reply to creating a group run. The local player is always the leader here.
	/// </summary>
	class QA_Create : IPacket
	{
		public QA_Create()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 생성 비동기
				return NCode.Game.Expedition.QA_Create;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 원정대로 들어가는 중이 아니다.
			Logic.Static.Entity.User.Expedition.enterSend = false;
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				// success
				if (false == ack.Success)
				{
					return;
				}
				int mode;
				// mode
				read = reader.Read(out mode);
				int channel;
				// channel
				read = reader.Read(out channel);
				int charCount;
				// 캐릭터 수
				read = reader.Read(out charCount);
				// 부활제한 사용 여부
				bool reviveUsed;
				read = reader.Read(out reviveUsed);
				// 부활재도전 획득
				int reviveCount;
				read = reader.Read(out reviveCount);
				// Only the final read result reaches the assert, because each read overwrites
				// read.
				Swift.Infra.Trace.Assert(read == true);

				// 원정 주인공 보기
				NFeature.User user = Logic.Static.Entity.User;
				// 플레이 중인 원정대 정보
				user.Expedition.PlayingExpeditionFlyIndex = mode;
				// 원정대 분위기
				user.Expedition.ModeIndex = channel;
				// 부활 아이템 사용 여부
				user.Expedition.ReviveLimit.Use = reviveUsed;
				// 부활 남은 횟수 갱신
				user.Expedition.ReviveLimit.RemainCount = reviveCount;
				// leader
				bool leader = true;
				// 원정대 생성 준비대기실
				Logic.NEvent.Static.GameExpedition.OnWaitRoomOpen(leader, user.Property.Player.CharNo, charCount);
			}
		}
	}
}
