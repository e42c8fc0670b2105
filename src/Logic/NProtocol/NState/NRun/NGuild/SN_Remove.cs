namespace Logic.NProtocol.NState.NRun.NGuild
{
	using System;
	using System.Linq;
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			//길드원 추방
			struct Remove
			{
				U64	char_no;			// 캐릭터 번호
			}
		}
	}
	*/
	class SN_Remove : IPacket
	{
		//길드원 추방.
		/*
		U64	char_no;		// 캐릭터 번호
		*/
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_Remove;
			}
		}

		/// <summary>
		/// Removes an expelled member, then drops that member's notices, banquets and today's
		/// attendance entries, raising a refresh event after each.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			//Packet Read.
			ulong char_no;		ack = reader.Read( out char_no );		Trace.Assert( success == ack );

			//길드원 목록을 업데이트.
			Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.Remove( char_no );
			Logic.Static.Entity.User.Property.Guilder.Guild.AddSortFrame( );

			//길드 추방 이벤트 호출.
			Logic.NEvent.Static.GameGuild.OnRemove( );

			var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
			//공지사항 업데이트.
			//공지사항을 순회하며, 길드에서 추방한 사람의 캐릭터 넘버와 올린 공지사항 캐릭터 넘버가 같으면 해당 공지사항을 지운다.
			foreach ( var tree in guild.NoticeTree.ToList( ) )//접속 에러를 피하기 위함.
			{
				if ( null == tree.Value ) continue;
				if ( tree.Value.charNo != char_no ) continue;
				// Removes by the notice's own number, not the tree key. The two are assumed to
				// match.
				guild.NoticeTree.Remove( tree.Value.noticeNo );
			}
			//공지사항 업데이트 이벤트 호출.
			Logic.NEvent.Static.GameGuild.OnReadNotice( );

			//연회 업데이트
			foreach ( var tree in guild.BanquetTree.ToList() )
			{
				if (null == tree.Value) continue;
				// Banquet author numbers are signed, so the member number is cast before
				// comparing.
				if (tree.Value.charNo != (long)char_no) continue;
				guild.BanquetTree.Remove(tree.Value.banqueNo);
			}
			//연회 업데이트 이벤트 호출.
			Logic.NEvent.Static.GameGuild.OnRefreshBanquet();

			//출첵보상 업데이트
			var before = default( DateTime );
			var after = default( DateTime );
			// Fills the half-open window [before, after) that counts as today.
			NGameProcess.NField.NFunction.Guild.AttendanceToday( out before, out after );

			foreach ( var tree in guild.AttendacneGuilderTree.ToList( ) )
			{
				if ( null == tree.Value ) continue;
				// Only attendance entries from today are removed. Earlier entries for this member
				// are kept.
				if ( false == ( before <= tree.Value.attendanceTime && tree.Value.attendanceTime < after ) ) continue;
				if ( tree.Value.charNo != char_no ) continue;
				guild.AttendacneGuilderTree.Remove( tree.Value.attendanceNo );
			}
			//출첵 업데이트 이벤트 호출.
			Logic.NEvent.Static.GameGuild.OnReadAttendance( );
		}
	}
}
