namespace Logic.NProtocol.NState.NRun.NGuild
{
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			// 접속 정보
			struct Online
			{
				U64	guilder_no;		// 길드원 번호
			}
		}
	}
	*/
	class SN_Online : IPacket
	{
		//접속 정보.
		/*
		U64	guilder_no;			//길드원 번호
		CharacterView	char_view;	//갱신된 캐릭터 정보.
		*/
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_Online;
			}
		}
		/// <summary>
		/// Handles a member coming online. The character view follows the member number in the
		/// packet.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			ulong guilder_no;				ack = reader.Read( out guilder_no );			Trace.Assert( success == ack );
			var guilder = default( Logic.NFeature.Guild.Guilder );
			// An unknown member returns before the character view is read, so the rest of the
			// packet is left unread.
			if ( false == Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.TryGetValue( guilder_no, out guilder ) )
			{
				return;
			}

			Trace.Assert( null != guilder );
			guilder.online = true;
			// Replaces any previous view data with the one built from the reader.
			guilder.viewData = new Logic.NFeature.Guild.CharacterView( reader );
			Logic.Static.Entity.User.Property.Guilder.Guild.AddSortFrame( );
			Logic.NEvent.Static.GameGuild.OnOnline( guilder );
		}
	}
}
