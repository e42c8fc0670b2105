/*
 * Handles the reply to inviting a friend to an expedition. On success it reads the invited
 * character's number and name and raises the invite event. A failed ack returns without reading
 * the payload.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class QA_InviteFriend : IPacket
	{
		public QA_InviteFriend()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 초대(친구) 비동기
				return NCode.Game.Expedition.QA_InviteFriend;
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
