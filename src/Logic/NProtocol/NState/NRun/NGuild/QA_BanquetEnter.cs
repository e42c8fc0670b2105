using System;

namespace Logic.NProtocol.NState.NRun.NGuild
{
	/// <summary>
	/// Stores the banquet expiry and opens the banquet hosted by the local player.
	/// </summary>
	class QA_BanquetEnter : IPacket
	{
		public QA_BanquetEnter()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 길드 연회장 들어가기 비동기
				return NCode.Game.Guild.QA_BanquetEnter;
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
				// 만료시간
				System.DateTime expire;
				read = reader.Read(out expire); Swift.Infra.Trace.Assert(read == true);
				NFeature.User user = Logic.Static.Entity.User;
				user.Property.TimeRecord.GuildBanquetEnterTime = expire;
				// 길드 연회장의 주인의 캐릭터일련번호
				ulong charNo = user.Property.Player.CharNo;
				// 길드 연회장의 주인의 캐릭터이름
				string charName = user.Property.Player.CharName;
				// 길드 연회장 성공
				Logic.NEvent.Static.GameGuild.OnEnterBanquet(charNo, charName);
			}
		}
	}
}
