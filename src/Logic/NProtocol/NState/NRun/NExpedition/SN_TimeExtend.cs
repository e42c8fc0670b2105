/*
 * Reads the added time, an unsigned extendSec value, from an expedition time-extension notice and
 * passes it on to the time extend event.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_TimeExtend : IPacket
	{
		public SN_TimeExtend()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 시간증가 알림
				return NCode.Game.Expedition.SN_TimeExtend;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 증가 시간
			uint extendSec;
			read = reader.Read(out extendSec); Swift.Infra.Trace.Assert(read == true);
			// OK
			Logic.NEvent.Static.GameExpedition.OnTimeExtend(extendSec);
		}
	}
}
