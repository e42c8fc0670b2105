/*
 * Maps the expedition start notice code to a handler whose Execute reads nothing and raises
 * nothing.
 */
namespace Logic.NProtocol.NState.NRun.NExpedition
{
	class SN_Start : IPacket
	{
		public SN_Start()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 시작 알림
				return NCode.Game.Expedition.SN_Start;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{

		}
	}
}
