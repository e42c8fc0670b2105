namespace Logic.NProtocol.NState.NRun.NGuild
{
	using Swift.Infra;
	/*
	namespace Structure
	{
		namespace Alarm
		{
			// 길드 포인트 지급
			struct PointAdd
			{
				U64	char_no;			// 캐릭터 넘버
				S32	guild_level_no;		// 길드 레벨 번호
				S32	guild_point;		// 길드 포인트
				S32	char_point;			// 캐릭터 포인트
				S32	before_guild_level;	// 이전 길드 레벨
				S32	before_guild_limit;	// 이전 길드원 수
				S32	new_guild_limit;	// 신규 길드원 수
			}
		}
	}
	*/
	public class SN_PointAdd : IPacket
	{
		//길드 포인트 지급.
		/*
		U64	char_no;			//캐릭터 넘버.
		S32	guild_level_no;		//길드 레벨 넘버.
		S32	guild_point;		//길드 포인트.
		S32	char_point;			//캐릭터 포인트.
		S32	before_guild_level;	//이전 길드 레벨.
		S32	before_guild_limit;	//이전 길드원 수.
		S32	new_guild_limit;	//신규 길드원 수.
		*/
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Guild.SN_PointAdd;
			}
		}

		/// <summary>
		/// Applies a guild point award to the guild and to one member.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			bool ack;

			ulong char_no;					ack = reader.Read( out char_no );
			int guild_level_no;				ack = reader.Read( out guild_level_no );
			int guild_point;				ack = reader.Read( out guild_point );
			int char_point;					ack = reader.Read( out char_point );
			int before_guild_level;			ack = reader.Read( out before_guild_level );
			int before_guild_limit;			ack = reader.Read( out before_guild_limit );
			// Only the final read result is asserted. Failures in the earlier reads are
			// overwritten by the later assignments to ack.
			int new_guild_limit;			ack = reader.Read( out new_guild_limit );		Trace.Assert( success == ack );

			var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
			if ( null == guild ) return;
			var guilder = default( Logic.NFeature.Guild.Guilder );
			// No state changes at all when the member is not in the local tree.
			if ( false == guild.GuilderTree.TryGetValue( char_no, out guilder ) ) return;
			guild.guildLevel = Logic.NTable.NFlyweight.NGuild.Level.Static.Instance.Container.SearchIndex( guild_level_no );
			guild.guildPoint = guild_point;
			// The member limit is set from new_guild_limit, which is also passed to
			// the level-up message below.
			guild.guilderMaxCount = new_guild_limit;
			guilder.point = char_point;
			// The level message is raised only when the awarded member is the local player. The
			// level-change event fires for any member.
			if ( char_no == Logic.Static.Entity.User.Property.Player.CharNo )
			{
				Logic.NEvent.Static.GameGuild.OnChangeGuildLevelMessage( new_guild_limit, before_guild_level );
			}
			Logic.NEvent.Static.GameGuild.OnChangeGuildLevel( );
		}
	}
}
