namespace Logic.NProtocol.NState.NRun.NGuild
{
	/*
	namespace Structure
	{
		namespace Alarm
		{
			// 길드 해체 예정 리스트 갱신 완료
			struct UpdateUnSealList
			{
			}
		}
	}
	*/
	class SN_UpdateUnSealList : IPacket
	{
		// 길드 해체 예정 리스트 갱신 완료.
		// 비우기.
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_UpdateUnSealList;
			}
		}

		/// <summary>
		/// Acknowledgement only. The message has no body, so nothing is read.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			return;
		}
	}
}
