/*
 * Replaces the gold-leaf amount in the user's bag with the 64-bit value sent by the server, then
 * raises the gold-leaf adjust event for listeners.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_AdjustGoldLeaf : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_AdjustGoldLeaf; } }
		public SN_AdjustGoldLeaf() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;
			long goldLeaf;
			read = reader.Read(out goldLeaf);
			Logic.Static.Entity.User.Bag.GoldLeaf = goldLeaf;

			Logic.NEvent.Static.GameJoin.OnAdjustGoldLeaf();
		}
	}
}
