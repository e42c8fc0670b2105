/*
 * Reads one on/off flag and raises the auto-hunt change event. Unlike the dungeon serialize
 * notice, it does not write the user's AutoHunt field.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_ChangeAutoHunt : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_ChangeAutoHunt;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			bool			on;
			result = reader.Read(out on);
			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnChangeAutoHunt(on);
		}
	}
}
