/*
 * Reads one message string from a quiz notice and hands it to the quiz message event. No user
 * state changes.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonMessage : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonMessage;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			bool									result;

			string message;
			result = reader.Read(out message);

			Swift.Infra.Trace.Assert(R_OK == result);

			GameThemaDungeon.OnQuizDungeonMessage(message);
		}
	}
}
