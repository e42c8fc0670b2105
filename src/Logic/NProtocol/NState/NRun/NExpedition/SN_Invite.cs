/*
 * Receives an expedition invitation. It first loads expedition table data from the packet. It then
 * reads the inviter's number and name, a field map text index, mode, channel and a flag, and
 * passes them to the invited event.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_Invite : IPacket
	{
		public SN_Invite()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 초대장
				return NCode.Game.Expedition.SN_Invite;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 원정 정보
			NTable.NDynamic.Expedition.Deserialize(reader);

			ulong charNo;
			read = reader.Read(out charNo);
			string charName;
			read = reader.Read(out charName);
			long fieldMapTextIndex;
			read = reader.Read(out fieldMapTextIndex);
			int mode;
			read = reader.Read(out mode);
			int channel;
			read = reader.Read(out channel);
			ushort flag;
			read = reader.Read(out flag); Swift.Infra.Trace.Assert(read == true);
			Logic.NEvent.Static.GameExpedition.OnInvited(charNo, charName, fieldMapTextIndex, mode, channel, flag);
		}
	}
}
