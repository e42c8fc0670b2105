/*
 * Reads an extension length as an unsigned count of seconds and raises the time-extend event with
 * it. Nothing is stored.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_TimeExtend : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_TimeExtend;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			uint			seconds;
			result = reader.Read(out seconds);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnTimeExtend(seconds);
		}
	}
}
