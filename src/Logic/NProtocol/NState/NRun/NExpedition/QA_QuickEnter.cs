namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Quick enter reply. The player joins an existing run as a non-leader.
	/// </summary>
	class QA_QuickEnter : IPacket
	{
		public QA_QuickEnter()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 빠른입장 비동기
				return NCode.Game.Expedition.QA_QuickEnter;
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
				// 협동 가능한 원정대가 없다
				bool impossible;
				read = reader.Read(out impossible);
				// When no run is available, the pending leave is kept and no run data follows.
				if (true == impossible)
				{
					// 원정대를 찾지 못했습니다.
					Logic.NEvent.Static.GameJoin.OnAwayPending();
					return;
				}
				// 나가기 예약해제
				Logic.Static.Entity.GameServer.AwayCallback = null;

				int mode;
				// mode
				read = reader.Read(out mode);
				int channel;
				// channel
				read = reader.Read(out channel);
				// The char number arrives as a signed long but is cast to ulong for the event. A
				// negative value would wrap.
				long charNo;
				// player
				read = reader.Read(out charNo);
				int totalCount;
				// 캐릭터 수
				read = reader.Read(out totalCount);
				// 부활아이템 사용 여부
				bool reviveUsed;
				read = reader.Read(out reviveUsed);
				// 부활재도전 획득
				int reviveCount;
				read = reader.Read(out reviveCount);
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
				bool leader = false;
				// 원정대 생성 준비대기실
				Logic.NEvent.Static.GameExpedition.OnWaitRoomOpen(leader, (ulong)charNo, totalCount);
			}
		}
	}
}
