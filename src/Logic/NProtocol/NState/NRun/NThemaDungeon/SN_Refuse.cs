/*
 * Reads the name of the character who refused and raises the refuse event with it. No other state
 * changes.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class SN_Refuse : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_Refuse;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string			charName;
			result = reader.Read(out charName);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnRefuse(charName);
		}
	}
}
