/*
 * Reads a single nth value from a counting notice and raises the quiz counting event with it.
 * Nothing is stored.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonCounting : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonCounting;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			int				nth;
			result = reader.Read(out nth);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnQuizDungeonCounting(nth);
		}
	}
}
