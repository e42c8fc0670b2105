/*
 * Reads a subject string and then a value string, asserting each read, and passes the pair to
 * OnDevConfig. The two strings must arrive in that order.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_DevConfig : IPacket
	{
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_DevConfig; } }

		public void Execute(Reader reader)
		{
            const bool tr = true;

            string subject;
            bool r = reader.Read(out subject);
            Swift.Infra.Trace.Assert(tr == r);
            
            string value;
            r = reader.Read(out value);
            Swift.Infra.Trace.Assert(tr == r);

            Logic.NEvent.Static.GameDevelop.OnDevConfig(subject, value);
		}
	}
}
