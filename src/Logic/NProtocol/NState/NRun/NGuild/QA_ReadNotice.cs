/*
 * Handles the guild notice reply. On success the user's guild deserializes the notice from the
 * packet. The guild menu's info group is then told that notice searching has ended, and the
 * read-notice event fires.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
	class QA_ReadNotice : IPacket
	{
		public QA_ReadNotice()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 공지사항 보기 비동기
				return NCode.Game.Guild.QA_ReadNotice;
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
				NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
				var field = NGameObject.NObject.Static.Instance.Field;
				var control = field.GuildMenu.Control;
				
				var infoGroup = control.InfoGroup;
				guild.DeserializeGuildNotice(reader);
				infoGroup.SetNoticeSearching(false);
				// 길드 공지사항 보기 성공
				Logic.NEvent.Static.GameGuild.OnReadNotice();
			}
		}
	}
}
