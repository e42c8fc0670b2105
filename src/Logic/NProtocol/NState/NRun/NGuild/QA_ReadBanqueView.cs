namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Banquet entries are keyed by charNoTime. enterWorldNoTime is read only to advance the
	/// stream.
	/// </summary>
	class QA_ReadBanqueView : IPacket
	{
		public QA_ReadBanqueView()
		{
		}

		public uint Code
		{
			get
			{
                // C <- S
                // 길드 연회기여자 캐릭터 뷰 보기 비동기 
                return NCode.Game.Guild.QA_BanqueView;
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
                // enter worldNoTime
                long enterWorldNoTime;
                read = reader.Read(out enterWorldNoTime);
                // 캐릭터 번호
                long charNoTime;
				read = reader.Read(out charNoTime); Swift.Infra.Trace.Assert(read == true);
				// 캐릭터뷰 정보
				NFeature.Guild.CharacterView viewData = new NFeature.Guild.CharacterView(reader);
				// 길드 보기
				NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
				NFeature.Guild.GuildBanquet banqueter = null;
				// 찾기
				guild.BanquetTree.TryGetValue(charNoTime, out banqueter);
				if (null != banqueter)
				{
					// 갱신
					banqueter.viewData = viewData;
				}
                // 길드 연회기여자 캐릭터 뷰 보기 성공
                Logic.NEvent.Static.GameGuild.OnReadBanquetView(banqueter);
            }
		}
	}
}
