/*
 * Reads a uint failure reason and reports it through OnFailure, then closes the channel. The
 * reason is raised before the close.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
	class SN_Fail : IPacket
	{
		public uint Code { get { return Logic.NProtocol.NCode.Login.SN_Fail; } }

		public void Execute(Reader reader)
		{
			const bool tr = true;
			uint reason;
			bool r = reader.Read(out reason);
			Swift.Infra.Trace.Assert(tr == r);

			NEvent.Static.Base.OnFailure(reason);
			Logic.Static.Entity.Channel.TryClose("SN_Fail");
        }
    }
}
