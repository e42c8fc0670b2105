/*
 * Handles the reply to inviting a guild member to an expedition. It reads the same
 * number-then-name payload as the friend invite and raises the same invite event. A failed ack
 * returns early.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_InviteGuilder : IPacket
	{
		public QA_InviteGuilder()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 초대(길드원) 비동기
				return NCode.Game.Expedition.QA_InviteGuilder;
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
				uint charNo;
				read = reader.Read(out charNo);
				// 캐릭터 이름
				string charName;
				read = reader.Read(out charName); Swift.Infra.Trace.Assert(read == true);
				// 초대 성공
				Logic.NEvent.Static.GameExpedition.OnInvite(charNo, charName);
			}
		}
	}
}
