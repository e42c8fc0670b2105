/*
 * Registers a handler for this reply code whose Execute never touches the reader, so the reply has
 * no effect.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_SearchNear : IPacket
	{
		public QA_SearchNear()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_SearchNear; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
		}
	}
}
