/*
 * Hands the whole packet to the monitor entity to deserialize. No event is raised.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
	class SN_Monitor : IPacket
	{
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_Monitor; } }

		public void Execute(Reader reader)
		{
            Logic.Static.Entity.Monitor.Deserialize(reader);
		}
	}
}
