namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Guild disband reply. The name stays empty when the player had no guild.
	/// </summary>
	class QA_Destroy : IPacket
	{
		public QA_Destroy()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 해체 비동기
				return NCode.Game.Guild.QA_Destroy;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			// ack
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (true != ack.Success)
				{
					return;
				}
				// 해체 길드 이름
				string guildName = string.Empty;
				// 길드원인 경우만.
				if (null != Logic.Static.Entity.User.Property.Guilder.Guild)
				{
					// The name is captured before the guild is set to null, so the event can still
					// report it.
					guildName = Logic.Static.Entity.User.Property.Guilder.Guild.guildName;
				}
				// 길드 해체
				Logic.Static.Entity.User.Property.Guilder.Guild = null;

				// 길드 해체 성공
				Logic.NEvent.Static.GameGuild.OnDestroy(guildName);
			}
		}
	}
}
