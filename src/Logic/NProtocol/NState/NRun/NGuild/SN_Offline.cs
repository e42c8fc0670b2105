namespace Logic.NProtocol.NState.NRun.NGuild
{
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			struct Offline
			{
				U64	guilder_no;			// 길드원 번호
			}
		}
	}
	*/
	class SN_Offline : IPacket
	{
		//비접속 정보.
		/*
		U64	guilder_no;				// 길드원 번호
		*/
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_Offline;
			}
		}

		/// <summary>
		/// Handles a member going offline. Members not in the local guilder tree are ignored, so no
		/// event fires for them.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			ulong guilder_no;	ack = reader.Read( out guilder_no ); Trace.Assert( success == ack );

			//simple 한 메시지는, 정보 업데이트 후,
			var guilder = default( Logic.NFeature.Guild.Guilder );
			Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.TryGetValue( guilder_no, out guilder );
			if ( null == guilder )
			{
				return;
			}
			guilder.online = false;
			if ( guilder.viewData != null )
			{
				// Logout time is stamped with the client's server-clock local time, not a value
				// read from the packet.
				guilder.viewData.logoutTime = Swift.Infra.Clock.Static.ServerTime.LocalTime( );
			}
			// Requests a re-sort of the member list, since the online state changed.
			Logic.Static.Entity.User.Property.Guilder.Guild.AddSortFrame( );
			Logic.NEvent.Static.GameGuild.OnOffline( guilder );
		}
	}
}
