/*
 * Overwrites the account's cash with the 64-bit value sent by the server, then raises the
 * cash-adjust event so listeners can refresh.
 */
using System;



namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_AdjustCash : IPacket
	{
		public UInt32 Code { get { return (uint)Logic.NProtocol.NCode.Game.Join.SN_AdjustCash; } }

		public SN_AdjustCash() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;
			long cash;
			read = reader.Read(out cash);
			Logic.Static.Entity.Account.Cash = cash;

			Logic.NEvent.Static.GameJoin.OnAdjustCash();
		}
	}
}
