namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Hideout leave reply. Any failure cancels the pending leave.
	/// </summary>
	public class QA_LeaveAgit : IPacket
	{
		public QA_LeaveAgit()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 아지트 나가기 동기
				return NCode.Game.Guild.QA_LeaveAgit;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				// ack false
				if (false == ack.Success)
				{
					// 길드 아지트 영역 나가기 실패 - 나가기 예약해제
					Logic.Static.Entity.GameServer.AwayCallback = null;
					return;
				}
				// worldNo
				bool worldNo;
				read = reader.Read(out worldNo); Swift.Infra.Trace.Assert(read == true);
				// 자신이 없어
				if (false == worldNo)
				{
					// 나가기 예약해제
					Logic.Static.Entity.GameServer.AwayCallback = null;
				}
				// 길드 아지트 나가기
				Logic.NEvent.Static.GameGuild.OnLeaveAgit();
			}
		}
	}
}
