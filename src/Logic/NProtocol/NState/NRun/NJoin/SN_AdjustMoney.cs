/*
 * Replaces the money amount in the user's bag with the 64-bit value sent by the server, then
 * raises the money-adjust event for listeners.
 */
using System;



namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_AdjustMoney : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_AdjustMoney; } }

		public SN_AdjustMoney() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;
			long money;
			read = reader.Read(out money);
			Logic.Static.Entity.User.Bag.Money = money;

			Logic.NEvent.Static.GameJoin.OnAdjustMoney();
		}
	}
}
