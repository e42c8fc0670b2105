/*
 * Reads the name of a character who declined an expedition invitation and passes it to the refuse
 * event.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_Refuse : IPacket
	{
		public SN_Refuse()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 거절 비동기
				return NCode.Game.Expedition.SN_Refuse;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 캐릭터 이름
			string charName;
			read = reader.Read(out charName); Swift.Infra.Trace.Assert(read == true);

			// OK
			Logic.NEvent.Static.GameExpedition.OnRefuse(charName);
		}
	}
}
