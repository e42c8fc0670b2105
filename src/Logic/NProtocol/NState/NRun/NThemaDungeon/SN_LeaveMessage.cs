/*
 * Reads a leave notice (a long elapsed time, a message string and an int type) and forwards them
 * to the leave-message event in the same order.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_LeaveMessage : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_LeaveMessage;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			long			elapsedTime;
			result = reader.Read(out elapsedTime);

			string			leaveMessage;
			result = reader.Read(out leaveMessage);

			int				type;
			result = reader.Read(out type);
			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnLeaveMessage(elapsedTime, leaveMessage, type);
		}
	}
}
