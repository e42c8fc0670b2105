/*
 * Reads one on/off flag and passes it to the dungeon UI setting event. The value is not stored
 * here.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_DungeonUISetting : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_DungeonUISetting;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			bool			on;
			result = reader.Read(out on);
			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnDungeonUISetting(on);
		}
	}
}
