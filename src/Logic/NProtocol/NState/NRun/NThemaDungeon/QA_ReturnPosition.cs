/*
 * Consumes the ack for a return-position request and raises the return-position event only when
 * the ack succeeds.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class QA_ReturnPosition : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_ReturnPosition;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}

				GameThemaDungeon.OnReturnPosition();
			}
		}
	}
}
