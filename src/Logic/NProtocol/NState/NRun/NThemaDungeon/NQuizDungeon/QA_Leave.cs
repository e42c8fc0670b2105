/*
 * Clears the pending-enter flag before checking the ack, so it is reset whether or not the leave
 * succeeds. A successful ack triggers nothing further here.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class QA_Leave : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_QuizDungeonLeave;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Logic.Static.Entity.User.ThemaDungeon.enterSend = false;
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}
			}
		}
	}
}
