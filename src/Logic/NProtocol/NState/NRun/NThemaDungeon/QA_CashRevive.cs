/*
 * Handles a cash revive reply. On success it reads the cash spent, deducts it from the account
 * balance, counts the revive and raises the world revive event.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class QA_CashRevive : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_ThemaDungeonCashRevive;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}


				bool									result;

				uint									consumeCash;
				result = reader.Read(out consumeCash);

				Swift.Infra.Trace.Assert(R_OK == result);

				// The uint cost is widened to long for the subtraction. For example, a balance of
				// 500 and a cost of 120 leave 380.
				long									cash = Logic.Static.Entity.Account.Cash;
                    Logic.Static.Entity.Account.Cash				= cash - consumeCash;
                    Logic.Static.Entity.User.ThemaDungeon.AddCashReviveCount();

                    GameWorld.OnRevive();
			}
		}
	}
}
