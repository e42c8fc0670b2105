/*
 * Reads an expedition notice made of an index, text, character number, opened place and that
 * place's name. It forwards these to the expedition event handler.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_ExpeditionNotify : IPacket
	{
		public SN_ExpeditionNotify()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 알림
				return NCode.Game.Expedition.SN_ExpeditionNotify;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// index
			int index;
			read = reader.Read(out index);
			// 알림 내용
			string content;
			read = reader.Read(out content);
			// 알림 캐릭터번호
			int charNo;
			read = reader.Read(out charNo);
			// 개방한 지역
			int openPlace;
			read = reader.Read(out openPlace);
			// 개방한 지역이름
			string openPlaceName;
			read = reader.Read(out openPlaceName); Swift.Infra.Trace.Assert(read == true);
			// logic
			if (null == Logic.NEvent.Static.GameExpedition)
			{
				// Every field is read before this check, so the packet is fully consumed even when
				// no expedition event handler is set and the notice is dropped.
				return;
			}
			Logic.NEvent.Static.GameExpedition.OnNotify(index, content, charNo, openPlace, openPlaceName);
		}
	}
}
