/*
 * Raises the quiz finish event when this notice arrives. The packet body is not read.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonFinish : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonFinish;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			GameThemaDungeon.OnQuizDungeonFinish();
		}
	}
}
