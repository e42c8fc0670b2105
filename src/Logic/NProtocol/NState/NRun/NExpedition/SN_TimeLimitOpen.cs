/*
 * Reads one DateTime, the expedition period, from the time-limit-open notice and hands it to the
 * expedition event handler. The packet carries no ack before that value.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_TimeLimitOpen : IPacket
	{
		public SN_TimeLimitOpen()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 시간제한 열기 알림
				return NCode.Game.Expedition.SN_TimeLimitOpen;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 원정 기간
			System.DateTime expeditionPeriod;
			read = reader.Read(out expeditionPeriod); Swift.Infra.Trace.Assert(read == true);
			// OK
			Logic.NEvent.Static.GameExpedition.OnExpeditionTimeLimitOpen(expeditionPeriod);
		}
	}
}
