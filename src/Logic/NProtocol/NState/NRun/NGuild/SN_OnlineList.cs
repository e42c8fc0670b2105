namespace Logic.NProtocol.NState.NRun.NGuild
{
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			// 길드원 현황(접속 리스트)
			struct OnlineList
			{
				U32	guilder_count;	// 길드원 수
			}
		}
	}
	*/
	class SN_OnlineList : IPacket
	{
		//접속 정보 리스트.
		/*
		U32	guilder_count;			//길드원 수
		U64	guilder_no[guilder_count];	//길드원 번호
		CharacterView	char_view;	//갱신된 캐릭터 정보.
		*/
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_OnlineList;
			}
		}
		/// <summary>
		/// Applies a batch of online members. Each entry is a member number followed by that
		/// member's character view.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			uint guilder_count;		ack = reader.Read( out guilder_count );		Trace.Assert( success == ack );
			// The re-sort is requested once, before the loop, and not once per member.
			Logic.Static.Entity.User.Property.Guilder.Guild.AddSortFrame( );

			for ( uint count = 0; count < guilder_count; ++count )
			{
				ulong guilder_no;			ack = reader.Read( out guilder_no );		Trace.Assert( success == ack );
				var guilder = default( Logic.NFeature.Guild.Guilder );
				// An unknown number leaves guilder null. Its view is still read, so the stream stays
				// aligned, and the entry is skipped.
				Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.TryGetValue( guilder_no, out guilder );
				if ( null == guilder )
				{
					new Logic.NFeature.Guild.CharacterView( reader );
					continue;
				}
				Trace.Assert( null != guilder );
				guilder.online = true;
				// The view must be read in every pass, so the next member number lines up in the
				// stream.
				guilder.viewData = new Logic.NFeature.Guild.CharacterView( reader );
				Logic.NEvent.Static.GameGuild.OnOnline( guilder );
			}
		}
	}
}
