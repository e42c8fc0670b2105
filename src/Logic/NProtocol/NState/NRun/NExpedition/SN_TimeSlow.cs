/*
 * Reads the name of the character tied to an expedition slow notice and passes it to the time slow
 * event handler.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_TimeSlow : IPacket
	{
		public SN_TimeSlow()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 slow 알림
				return NCode.Game.Expedition.SN_TimeSlow;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 원정자
			string charName;
			read = reader.Read(out charName); Swift.Infra.Trace.Assert(read == true);
			// OK
			Logic.NEvent.Static.GameExpedition.OnTimeSlow(charName);
		}
	}
}
