/*
 * Handles the guild attendance screen reply. On success the user's guild reads the attendance data
 * straight from the packet, and then the read-attendance event fires. A failed ack returns early.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
	class QA_ReadAttendanceGuilder : IPacket
	{
		public QA_ReadAttendanceGuilder()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 최화화면 보기 비동기
				return NCode.Game.Guild.QA_ReadAttendanceGuilder;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
				// 보기
				NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
				guild.DeserializeGuildAttendance(reader);
				// 길드 최화화면 보기 성공
				Logic.NEvent.Static.GameGuild.OnReadAttendance();
			}
		}
	}
}
