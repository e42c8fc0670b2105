/*
 * Turns user control back on when the server sends this notice; it reads no payload and raises no
 * event.
 */
using System;




namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_StartEnableControl : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_StartEnableControl; } }
		public SN_StartEnableControl() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Logic.Static.Entity.User.Property.Control.Enable = true;
		}
	}
}
