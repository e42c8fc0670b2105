/*
 * Reads a life-loss notice of three ints (defeated count, character number and mission index) and
 * forwards them to the decrement-life event without changing any user state.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
	class SN_DecrementLife : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_NetPyramidDecrementLife;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			int										defeatedCount;
			result = reader.Read(out defeatedCount);

			int										charNo;
			result = reader.Read(out charNo);

			int										missionIndex;
			result = reader.Read(out missionIndex);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnNetPyramidDecrementLife(defeatedCount, charNo, missionIndex);
		}
	}
}
