/*
 * Completes entry into a field. After a good ack the user state is deserialized, and failure of
 * either step disconnects the channel. If the session was paused, each stored buff is replayed
 * through the buff-enter event and the session resumes. Otherwise the join-field and expiring-mail
 * events fire. Both paths end with the entry-run event.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_JoinField : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_JoinField; } }
		
		public SN_JoinField() {}
		
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					Logic.Static.Infra.TryDisconnect(Logic.Static.Entity.Channel, "Run.SN_JoinField DeserializeAck fail");
					return;
				}
				
				bool success = Static.Run.DeserializeUser(reader);
				if(false == success)
				{
					Logic.NEvent.Static.Base.OnFailure("Run.Run.DeserializeUser");
					Logic.Static.Infra.TryDisconnect(Logic.Static.Entity.Channel, "Run.SN_Join DeserializeUser fail");
					return;
				}
				if ( Logic.Static.Entity.Session.Pause )
				{
					// The liberation-key check fires once per buff, so with an empty buff tree it
					// does not fire at all.
					foreach ( var buff in Logic.Static.Entity.User.Property.BuffManager.Tree )
					{
						Logic.NEvent.Static.GameResult.OnBuffEnter( buff.Value );
						Logic.NEvent.Static.GameResult.OnCheckLiberaionKey();
					}
					Logic.Static.Entity.Session.Pause = false;

					Logic.NEvent.Static.Base.OnResume();
				}
				else
				{
					Logic.NEvent.Static.GameJoin.OnJoinField();
					Logic.NEvent.Static.GameMail.OnNoticeExpireMail();
				}

				Logic.NEvent.Static.Base.OnEntryRun();
			}
		}
	}
}
