/*
 * Handles a server order to move away from the current channel. A failed ack disconnects the
 * channel. Otherwise seven fields are read into an away context, and an Away action runs with it.
 */
using System;



namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_ChannelAway : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_ChannelAway; } }
		public SN_ChannelAway() {}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool checker = true;
			using (Code.Ack ack = new Code.Ack (reader))
			{ 
				if (false == ack.Success)
				{
					Logic.Static.Infra.TryDisconnect(Logic.Static.Entity.Channel, "Run.SN_ChannelAway DeserializeAck fail");
					return;
				}

				bool read;
				Logic.NPerform.Away.Context context = new Logic.NPerform.Away.Context ();
				// The fields are read in wire order: handle key, frame, otp, location index, ip,
				// port and destination index. Reordering them would misparse the packet.
				read = reader.Read(out context.handleKey);
				read = reader.Read(out context.handleFrame);
				read = reader.Read(out context.otp);
				read = reader.Read(out context.locationInfraIndex);
				read = reader.Read(out context.ip);
				read = reader.Read(out context.port);
				read = reader.Read(out context.destInfraIndex);
				// Only the last read's result reaches the assert, because read is overwritten by
				// each call.
				Swift.Infra.Trace.Assert(checker == read);
				
				Logic.NPerform.Away away = new Logic.NPerform.Away (context);
				away.Execute ();
			}
		}
	}
}
