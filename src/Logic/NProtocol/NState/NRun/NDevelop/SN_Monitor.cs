using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
	class SN_Monitor : IPacket
	{
        public uint Code { get { return 268632232u; } }

		public void Execute(Reader reader)
		{
            // The monitor entity parses the whole body itself.
            Logic.Static.Entity.Monitor.Deserialize(reader);
		}
	}
}
