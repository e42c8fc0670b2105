/*
 * Reads one string from the packet and raises the pyramid system-notice event with it. Nothing is
 * stored.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class SN_SystemNotify : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_NetPyramidSystemNotify;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string message;
			result = reader.Read(out message);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnNetPyramidSystemNotify(message);
		}
	}
}
