namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Rejects a join request. The cleanup matches QA_AcceptJoin, but it raises OnDeleteJoin
	/// instead.
	/// </summary>
	class QA_DeleteJoin : IPacket
	{
		public QA_DeleteJoin()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 가입 신청길드 거절 비동기
				return NCode.Game.Guild.QA_DeleteJoin;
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
				// 길드 가입자 신청거절 성공
				Logic.NEvent.Static.GameGuild.OnDeleteJoin(charName);
			}
		}
	}
}
