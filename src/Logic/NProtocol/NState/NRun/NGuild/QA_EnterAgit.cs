namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Hideout entry reply. Any failure cancels the pending leave.
	/// </summary>
	public class QA_EnterAgit : IPacket
	{
		public QA_EnterAgit()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 아지트 들어가기 동기
				return NCode.Game.Guild.QA_EnterAgit;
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
					// 길드 아지트 들어가기 실패 - 나가기 예약해제
					Logic.Static.Entity.GameServer.AwayCallback = null;
					return;
				}
				// field
				ushort fieldIndex;
				read = reader.Read(out fieldIndex); Swift.Infra.Trace.Assert(read == true);
				// worldNo
				bool worldNo;
				read = reader.Read(out worldNo); Swift.Infra.Trace.Assert(read == true);
				// field
				NTable.NFlyweight.NWorld.Place.Flyweight placeFlyweight = NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(fieldIndex);
				// A missing place only asserts. A null flyweight is still passed to OnEnterAgit.
				Swift.Infra.Trace.Assert(null != placeFlyweight);
				// 자신이 없어
				if (false == worldNo)
				{
					// 나가기 예약해제
					Logic.Static.Entity.GameServer.AwayCallback = null;
				}
				// 길드 아지트 들어가기
				Logic.NEvent.Static.GameGuild.OnEnterAgit(worldNo, placeFlyweight);
			}
		}
	}
}
