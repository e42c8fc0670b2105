/*
 * Handles a guild attendance contributor's character view. After a successful ack it reads a
 * character number, a key time and a character view. It then attaches the view to the attendance
 * entry stored under that key time.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
	class QA_ReadAttendanceView : IPacket
	{
		public QA_ReadAttendanceView()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 최화기여자 캐릭터뷰 보기 비동기
				return NCode.Game.Guild.QA_ReadAttendanceView;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
				// 캐릭터 번호
				ulong charNo;
				read = reader.Read(out charNo);
				// info
				ulong keyGetTime;
                read = reader.Read(out keyGetTime); Swift.Infra.Trace.Assert(read == true);
				// 캐릭터뷰 정보
				NFeature.Guild.CharacterView viewData = new NFeature.Guild.CharacterView(reader);
				// 길드 보기
				NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
				NFeature.Guild.AttendacneGuilder attendacneGuilder = null;
				// 찾기
				guild.AttendacneGuilderTree.TryGetValue(keyGetTime, out attendacneGuilder);
				// When no entry has that key time, the view is dropped and the event receives
				// null.
				if (null != attendacneGuilder)
				{
					// 갱신
					attendacneGuilder.viewData = viewData;
				}
				// 길드 최화기여자 캐릭터뷰 보기 성공
				Logic.NEvent.Static.GameGuild.OnReadAttendanceView(attendacneGuilder);
			}
		}
	}
}
