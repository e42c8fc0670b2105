/*
 * Reads an enter message string and an int type, in that order, and raises the enter-message event
 * with both.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_EnterMessage : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_EnterMessage;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string			message;
			result = reader.Read(out message);

			int				type;
			result = reader.Read(out type);
			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnEnterMessage(message, type);
		}
	}
}
