/*
 * Raises the quiz leave event when this notice arrives. No fields are read from the packet.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class SN_QuizDungeonLeave : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuizDungeonLeave;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			GameThemaDungeon.OnQuizDungeonLeave();
		}
	}
}
