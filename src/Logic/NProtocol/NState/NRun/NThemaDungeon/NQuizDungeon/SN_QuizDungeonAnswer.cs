/*
 * Reads a quiz answer notice (message, correctness flag, nth and wave, in that order) and forwards
 * all four to the answer event without storing anything.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonAnswer : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonAnswer;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string			message;
			result = reader.Read(out message);

			bool			isCorrect;
			result = reader.Read(out isCorrect);

			int				nth;
			result = reader.Read(out nth);

			int				wave;
			result = reader.Read(out wave);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnQuizDungeonAnswer(message, isCorrect, nth, wave);
		}
	}
}
