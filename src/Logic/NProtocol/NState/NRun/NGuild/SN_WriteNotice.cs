namespace Logic.NProtocol.NState.NRun.NGuild
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			//공지사항 작성
			struct WriteNotice
			{
				U64	char_no;		// 캐릭터 넘버
				U64	notice_no;		// 게시글 번호
				U64	write_time;		// 작성 시간
				wstr	notice;		// 게시글
			}
		}
	}
	*/
	class SN_WriteNotice : IPacket
	{
		// 공지사항 작성.
		/*
		U64	char_no;		// 캐릭터 넘버
		U64	notice_no;		// 게시글 번호
		U64	write_time;		// 작성 시간
		wstr	notice;		// 게시글
		 * */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_WriteNotice;
			}
		}

		/// <summary>
		/// Adds a new notice, then rebuilds the notice tree ordered newest first.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			ulong char_no;		ack = reader.Read( out char_no );
			long notice_no;		ack = reader.Read( out notice_no );
			DateTime write;		ack = reader.Read( out write );
			string notice;		ack = reader.Read( out notice );		Trace.Assert( success == ack );

			var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
			//공지사항 추가.
			var nolice = new Logic.NFeature.Guild.Notice( notice_no, char_no, write, notice );
			var guilder = default( Logic.NFeature.Guild.Guilder );
			// The author's view is attached only if the author is still a guild member.
			guild.GuilderTree.TryGetValue( char_no, out guilder );
			if ( guilder != null )
			{
				nolice.viewData = guilder.viewData;
			}
			// Add throws if this notice number is already present.
			guild.NoticeTree.Add( notice_no, nolice );
			var dic = new Dictionary<long, Logic.NFeature.Guild.Notice>( );
			// The rebuild relies on Dictionary enumeration following insertion order. That holds
			// only while no entries have been removed, and it is not guaranteed behaviour.
			var order = guild.NoticeTree.OrderByDescending( pair => pair.Value.writeTime );
			foreach ( var next in order )
			{
				dic.Add( next.Value.noticeNo, next.Value );
			}
			guild.NoticeTree.Clear( );
			foreach ( var next in dic )
			{
				guild.NoticeTree.Add( next.Value.noticeNo, next.Value );
			}
			dic.Clear( );
			dic = null;
			//공지사항 작성 이벤트 호출.
			Logic.NEvent.Static.GameGuild.OnAddNotice( nolice );
		}
	}
}
