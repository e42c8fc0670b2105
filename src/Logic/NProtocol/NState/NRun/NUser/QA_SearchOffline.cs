/*
 * Registers a handler for this reply code whose Execute never touches the reader, so the reply has
 * no effect.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_SearchOffline : IPacket
	{
		public QA_SearchOffline()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_SearchOffline; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
		}
	}
}
