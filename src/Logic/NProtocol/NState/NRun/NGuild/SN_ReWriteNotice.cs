namespace Logic.NProtocol.NState.NRun.NGuild
{
	using System;
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			// 공지사항 변경
			struct ReWriteNotice
			{
				U64	char_no;		// 캐릭터 넘버
				U64	notice_no;		// 게시글 번호
				U64	write_time;		// 작성 시간
				wstr	notice;		// 게시글
			}
		}
	}
	*/
	class SN_ReWriteNotice : IPacket
	{
		//공지 재작성.
		/*
		U64	char_no;		//캐릭터 넘버
		U64	notice_no;		//게시글 넘버
		U64	write_time;		//작성 시간
		wstr	notice;		//게시글
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_ReWriteNotice;
			}
		}

		/// <summary>
		/// Replaces the text of an existing notice. The write time and author number are read but
		/// not applied.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			ulong char_no;		ack = reader.Read( out char_no );
			long notice_no;		ack = reader.Read( out notice_no );
			DateTime write;		ack = reader.Read( out write );
			string str;			ack = reader.Read( out str );				Trace.Assert( success == ack );


			var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
			var nolice = default( Logic.NFeature.Guild.Notice );
			// An unknown notice leaves nolice null. The event below is still raised, with null.
			guild.NoticeTree.TryGetValue( notice_no, out nolice );
			if ( nolice != null )
			{
				nolice.notice = str;
			}
			Logic.NEvent.Static.GameGuild.OnReWriteNotice( nolice );
		}
	}
}
