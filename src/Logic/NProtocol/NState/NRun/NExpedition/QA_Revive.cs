namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// Revive reply. The remaining count applies only when the revive was for the local player.
	/// </summary>
	class QA_Revive : IPacket
	{
		public QA_Revive()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 부활 동기
				return NCode.Game.Expedition.QA_Revive;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				// success
				if (false == ack.Success)
				{
					return;
				}
				bool me;
				read = reader.Read(out me);
				int remainCount;
				// The count is read even when me is false, so the next packet starts at the right
				// position.
				read = reader.Read(out remainCount); Swift.Infra.Trace.Assert(read == true);
				// 대상 캐릭터 보기
				NFeature.User user = Logic.Static.Entity.User;
				// 부활 남은 횟수 갱신
				if (me)
				{
					user.Expedition.ReviveLimit.RemainCount = remainCount;
				}
				// 부활팝업 닫기
				Logic.NEvent.Static.GameExpedition.OnCloseExpeditionRevivePopup();
			}
		}
	}
}
