namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Approves a guild join request and removes the applicant from both the request tree and the
	/// view tree.
	/// </summary>
	class QA_AcceptJoin : IPacket
	{
		public QA_AcceptJoin()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 가입 신청길드 확인 비동기
				return NCode.Game.Guild.QA_AcceptJoin;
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
				// 캐릭터 이름
				string charName;
				read = reader.Read(out charName); Swift.Infra.Trace.Assert(read == true);
				// 길드 보기
				NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
				// 길드 가입자 삭제
				guild.JoinTree.Remove(charNo);
				// 길드원 캐릭터 뷰 목록 갱신
				guild.JoinCharacterInfoTree.Remove(charNo);
				// 길드 가입자 신청승인 성공
				Logic.NEvent.Static.GameGuild.OnAcceptJoin(charName);
			}
		}
	}
}
