/*
 * Handles an item revive reply. On success it increments the same revive counter used by cash
 * revive and raises the world revive event. No cost is read.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class QA_ItemRevive : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_ThemaDungeonItemRevive;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}

                Logic.Static.Entity.User.ThemaDungeon.AddCashReviveCount();

                GameWorld.OnRevive();
			}
		}
	}
}
