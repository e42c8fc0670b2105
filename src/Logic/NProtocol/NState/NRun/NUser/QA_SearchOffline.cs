using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	/// <summary>
	/// The body is empty, so this reply is accepted and ignored.
	/// </summary>
	internal class QA_SearchOffline : IPacket
	{
		public QA_SearchOffline()
		{
		}

		public uint Code { get { return 268634374u; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
		}
	}
}
