/*
 * Reads a quiz question notice, the question text followed by its nth value, and raises the
 * question event with both.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonQuestion : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonQuestion;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string message;
			result = reader.Read(out message);

			int			nth;
			result = reader.Read(out nth);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnQuizDungeonQuestion(message, nth);
		}
	}
}
