/*
 * Marks the session as not reconnectable before reading anything. It then reads the disconnect
 * reason, using AUTO when the read fails, and raises the kick event.
 */
using System;


namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_Kick : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_Kick; } }

		public SN_Kick() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Logic.Static.Entity.Session.Reconnectable = false;

			UInt32 reason;
			bool read = reader.Read(out reason);
			if (false == read)
			{
				reason = (uint) Logic.NProtocol.Code.DISCONNECT_REASON.AUTO;
			}

			Logic.NEvent.Static.GameJoin.OnKick(reason);
		}
	}
}
