namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Caches the join view even when no request entry exists. A null joiner still reaches the
	/// event.
	/// </summary>
	class QA_ReadJoinView : IPacket
	{
		public QA_ReadJoinView()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 가입신청 캐릭터뷰 보기 비동기
				return NCode.Game.Guild.QA_ReadJoinView;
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
				read = reader.Read(out charNo); Swift.Infra.Trace.Assert(read == true);
				// 캐릭터뷰 정보
				NFeature.Guild.CharacterView viewData = new NFeature.Guild.CharacterView(reader);
				// 길드 보기
				NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
				NFeature.Guild.Joiner joiner = null;
				// 찾기
				guild.JoinTree.TryGetValue(charNo, out joiner);
				if (null != joiner)
				{
					// 갱신
					joiner.viewData = viewData;
				}
				// 캐릭터 길드 정보
				guild.JoinCharacterInfoTree.Remove(charNo);
				// Remove then Add replaces any cached view for this character without a duplicate
				// key error.
				guild.JoinCharacterInfoTree.Add(charNo, viewData);
				// 길드 가입신청 캐릭터뷰 보기 성공
				Logic.NEvent.Static.GameGuild.OnReadJoinView(joiner);
			}
		}
	}
}
