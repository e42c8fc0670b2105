/*
 * Defines guild requests, each of which builds one packet and posts it on the shared
 * Static.Entity.Channel. Every class takes the same path: its static Send creates an instance that
 * holds the arguments, and Execute opens a Writer with a protocol code, writes the stored fields
 * in a fixed order and posts it. Instances share no state apart from that channel. Three Send
 * methods check string lengths against the guild condition table before a packet is built. Two
 * classes give their packet code as a numeric literal rather than a named protocol code.
 */
namespace Logic.NPerform.NGame.NGuild
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;
	using Swift.Infra;
	/// <summary>
	/// Request with an empty body: only the protocol code goes into the Writer, so neither Send nor
	/// the constructor takes any arguments.
	/// </summary>
	public class QA_ReadAttendanceGuilder : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadAttendance "); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadAttendanceGuilder );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_ReadAttendanceGuilder cmd = new QA_ReadAttendanceGuilder();
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Carries two ulong values, a character number and an attendance number, in one request.
	/// </summary>
	public class QA_ReadAttendanceView : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadAttendanceView : {0}, {1}", charNo, attendanceNo); } }
		
		private ulong charNo;
		private ulong attendanceNo;
		
		public QA_ReadAttendanceView (ulong charNo, ulong attendanceNo)
		{
			this.charNo = charNo;
			this.attendanceNo = attendanceNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadAttendanceView );
			
			// charNo is written before attendanceNo, and the order of the Write calls is the
			// packet layout, so swapping these lines changes what the receiver reads.
			writer.Write(charNo);
			writer.Write(attendanceNo);
			
			Static.Entity.Channel.Post( writer );
		}

		/// <summary>
		/// Builds the command and executes it in one call, and the instance is not kept afterwards.
		/// </summary>
		public static void Send(ulong charNo, ulong attendanceNo)
		{
			QA_ReadAttendanceView cmd = new QA_ReadAttendanceView(charNo, attendanceNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// The constructor and Send take banqueNo before charNo, but Execute writes charNo first, so
	/// the argument order differs from the packet order.
	/// </summary>
	public class QA_ReadBanqueView : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadBanqueView : {0}, {1}", charNo, charNo); } }
		
		private ulong charNo;
		private ulong banqueNo;

		public QA_ReadBanqueView (ulong banqueNo, ulong charNo)
		{
			this.charNo = charNo;
			this.banqueNo = banqueNo;
		}
		
		public void Execute ()
		{
			// Unlike most classes in this file, the packet code is a numeric literal rather than a
			// named constant from Logic.NProtocol.NCode.Game.Guild.
			Writer writer = new Writer( 268634673u );
			
			writer.Write(charNo);
			writer.Write(banqueNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong banqueNo, ulong charNo)
		{
			QA_ReadBanqueView cmd = new QA_ReadBanqueView(banqueNo, charNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Has no payload, the same shape as QA_ReadAttendanceGuilder: only the code is posted.
	/// </summary>
	public class QA_ReadGuardian : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadGuardian"); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadGuardian );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_ReadGuardian cmd = new QA_ReadGuardian();
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Also has no payload, and it is declared without the public modifier, so it is visible only
	/// inside its own assembly.
	/// </summary>
	class QA_ReadGuilderLocation
	{
		public string Description { get { return string.Format("NGuild.QA_ReadGuilderLocation"); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadGuilderLocation );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_ReadGuilderLocation cmd = new QA_ReadGuilderLocation();
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Sends a single ulong character number as the whole payload.
	/// </summary>
	public class QA_ReadJoinView : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadJoinView : {0}", charNo); } }
		
		private ulong charNo;
		
		public QA_ReadJoinView (ulong charNo)
		{
			this.charNo = charNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadJoinView );
			
			writer.Write(charNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong charNo)
		{
			QA_ReadJoinView cmd = new QA_ReadJoinView(charNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// startNo is a signed long, unlike the ulong character and guild numbers elsewhere in this
	/// file, and it is the only field written.
	/// </summary>
	public class QA_ReadNotice : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadNotice"); } }
		
		private long startNo;
		
		public QA_ReadNotice (long startNo)
		{
			this.startNo = startNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadNotice );
			
			writer.Write(startNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(long startNo)
		{
			QA_ReadNotice cmd = new QA_ReadNotice(startNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// The constructor takes noticeNo and then charNo, yet Execute writes charNo first and noticeNo
	/// second.
	/// </summary>
	public class QA_ReadNoticeView : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadJoinView : {0}", charNo); } }
		
		private ulong charNo;
		private long noticeNo;

		public QA_ReadNoticeView (long noticeNo, ulong charNo)
		{
			this.noticeNo = noticeNo;
			this.charNo = charNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadNoticeView );
			
			writer.Write(charNo);
			writer.Write(noticeNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(long noticeNo, ulong charNo)
		{
			QA_ReadNoticeView cmd = new QA_ReadNoticeView(noticeNo, charNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Single-field request whose payload is one ulong character number.
	/// </summary>
	public class QA_ReadOfflineView : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadOfflineView : {0}", charNo); } }
		
		private ulong charNo;
		
		public QA_ReadOfflineView (ulong charNo)
		{
			this.charNo = charNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadOfflineView );
			
			writer.Write(charNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong charNo)
		{
			QA_ReadOfflineView cmd = new QA_ReadOfflineView(charNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// No payload: the packet holds only the protocol code.
	/// </summary>
	public class QA_ReadSeal : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadSeal"); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadSeal );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_ReadSeal cmd = new QA_ReadSeal();
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Single-field request that writes one ulong character number.
	/// </summary>
	public class QA_ReadSealView : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_ReadSealView : {0}", charNo); } }
		
		private ulong charNo;

		public QA_ReadSealView (ulong charNo)
		{
			this.charNo = charNo;
		}
		
		public void Execute()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_ReadSealView );
			
			writer.Write(charNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong charNo)
		{
			QA_ReadSealView cmd = new QA_ReadSealView(charNo);
			cmd.Execute();
		}
	}
	
	/// <summary>
	/// The payload is just the ulong charNo passed to Send.
	/// </summary>
	public class QA_RequestInvite : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_RequestInvite : {0}", charNo); } }
		
		private ulong charNo;
		
		public QA_RequestInvite (ulong charNo)
		{
			this.charNo = charNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_RequestInvite );
			
			writer.Write(charNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong charNo)
		{
			QA_RequestInvite cmd = new QA_RequestInvite(charNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Sends one ulong guild number, the same layout as QA_UnrequestJoin and QA_SearchNo.
	/// </summary>
	public class QA_RequestJoin : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_RequestJoin : {0}", guildNo); } }
		
		private ulong guildNo;
		
		public QA_RequestJoin (ulong guildNo)
		{
			this.guildNo = guildNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin );
			
			writer.Write(guildNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong guildNo)
		{
			QA_RequestJoin cmd = new QA_RequestJoin(guildNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// The packet order is noticeNo, then notice, then charNo, which matches the order of the
	/// constructor's arguments.
	/// </summary>
	public class QA_RewriteNotice : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_RewriteNotice : {0}, {1}", notice, notice); } }
		
		private ulong charNo;
		private long noticeNo;
		private string notice;

		public QA_RewriteNotice (long noticeNo, string notice, ulong charNo)
		{
			this.noticeNo = noticeNo;
			this.notice = notice;
			this.charNo = charNo;
		}
		
		public void Execute ()
		{
			// The packet code is given as a numeric literal rather than a named protocol constant.
			Writer writer = new Writer( 268634662u );
			
			writer.Write(noticeNo);
			// The text is encoded by the string overload of Writer and sits between the long and
			// the ulong fields.
			writer.Write(notice);
			writer.Write(charNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(long noticeNo, string notice, ulong charNo)
		{
			// Checks the notice against MaxNoticeLength from the guild condition table before any
			// packet is built, and a null notice throws here because Length is read. For example,
			// with a limit of 100, a 101-character notice fails the assertion while one of exactly
			// 100 passes.
			Trace.Assert(notice.Length <= NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxNoticeLength.Value);

			QA_RewriteNotice cmd = new QA_RewriteNotice(noticeNo, notice, charNo);
			cmd.Execute();
		}
	}
	
	/// <summary>
	/// Searches by guild name, and the name string is the only field written.
	/// </summary>
	public class QA_SearchName : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_SearchName : {0}", guildName); } }
		
		private string guildName;
		
		public QA_SearchName (string guildName)
		{
			this.guildName = guildName;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_SearchName );
			
			writer.Write(guildName);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(string guildName)
		{
			// Both bounds are inclusive: with MinGuildNameLength 2 and MaxGuildNameLength 8, names
			// of 2 to 8 characters pass and names of 1 or 9 fail, and a null name throws on the
			// first Length read.
			Trace.Assert( guildName.Length >= NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuildNameLength.Value );
			Trace.Assert( guildName.Length <= NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxGuildNameLength.Value );

			QA_SearchName cmd = new QA_SearchName(guildName);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// No payload: only the protocol code is posted, as in QA_SearchRanking and QA_SearchRecommend.
	/// </summary>
	public class QA_SearchNew : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_SearchNew"); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_SearchNew );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_SearchNew cmd = new QA_SearchNew();
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// Sends one ulong guild number.
	/// </summary>
	public class QA_SearchNo : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_SearchNo : {0}", guildNo); } }
		
		private ulong guildNo;
		
		public QA_SearchNo (ulong guildNo)
		{
			this.guildNo = guildNo;
		}
		
		public void Execute()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_SearchNo );
			
			writer.Write(guildNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong guildNo)
		{
			QA_SearchNo cmd = new QA_SearchNo(guildNo);
			cmd.Execute();
		}
	}
	
	public class QA_SearchRanking : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_SearchRanking"); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_SearchRanking );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_SearchRanking cmd = new QA_SearchRanking();
			cmd.Execute ();
		}
	}
	
	public class QA_SearchRecommend : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_SearchRecommend"); } }
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_SearchRecommend );
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send()
		{
			QA_SearchRecommend cmd = new QA_SearchRecommend();
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// place is the only field written, and it is sent as a uint.
	/// </summary>
	public class QA_SelectSealed : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_SelectSealed : {0}", place); } }
		
		private uint place;
		
		public QA_SelectSealed (uint place)
		{
			this.place = place;
		}
		
		public void Execute()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_SelectSealed );
			
			writer.Write(place);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(uint place)
		{
			QA_SelectSealed cmd = new QA_SelectSealed(place);
			cmd.Execute();
		}
	}
	
	public class QA_UnrequestJoin : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_UnrequestJoin : {0}", guildNo); } }
		
		private ulong guildNo;
		
		public QA_UnrequestJoin (ulong guildNo)
		{
			this.guildNo = guildNo;
		}
		
		public void Execute ()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_UnrequestJoin );
			
			writer.Write(guildNo);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(ulong guildNo)
		{
			QA_UnrequestJoin cmd = new QA_UnrequestJoin(guildNo);
			cmd.Execute ();
		}
	}
	
	/// <summary>
	/// buffIndex is a signed int that Send passes on without checking it, so keeping it in range is
	/// left to the caller.
	/// </summary>
	public class QA_UseBuff : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_UseBuff"); } }
		
		private int buffIndex;

		public QA_UseBuff (int buffIndex)
		{
			this.buffIndex = buffIndex;
		}
		
		public void Execute()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_UseBuff );
			
			writer.Write(buffIndex);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(int buffIndex)
		{
			QA_UseBuff cmd = new QA_UseBuff(buffIndex);
			cmd.Execute();
		}
	}
	
	/// <summary>
	/// Sends a notice string as the only field of the packet.
	/// </summary>
	public class QA_WriteNotice : ICommand
	{
		public string Description { get { return string.Format("Guild.QA_WriteNotice : {0}", notice); } }
		
		private string notice;

		public QA_WriteNotice (string notice)
		{
			this.notice = notice;
		}
		
		public void Execute()
		{
			Writer writer = new Writer( Logic.NProtocol.NCode.Game.Guild.QA_WriteNotice );
			
			writer.Write(notice);
			
			Static.Entity.Channel.Post( writer );
		}

		public static void Send(string notice)
		{
			// Applies the same MaxNoticeLength check as QA_RewriteNotice, but there is no lower
			// bound, so an empty notice passes.
			Trace.Assert(notice.Length <= NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxNoticeLength.Value);

			QA_WriteNotice cmd = new QA_WriteNotice(notice);
			cmd.Execute();
		}
	}
}
