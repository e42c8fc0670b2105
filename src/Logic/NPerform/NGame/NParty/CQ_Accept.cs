/*
 * Posts a Party CQ_Accept packet with four fields, then installs a callback on the game server
 * entity. If the channel later goes away, that callback calls the party event handler's
 * OnAcceptAway. Send builds the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	public class CQ_Accept : ICommand
	{
		/// <summary>
		/// A stateless adapter that passes the game server's channel-away notice on to the party
		/// event handler.
		/// </summary>
		private class AwayCallback : Logic.NFeature.GameServer.IAwayCallback
		{
			public void OnChannelAway()
			{
				Logic.NEvent.Static.GameParty.OnAcceptAway();
			}
		}

		private bool firstAccept;

		private ulong requesterCharNo;

		private uint partyFrame;

		private ushort infraIndex;

		public string Description
		{
			get
			{
				return string.Format("Party.CQ_Accept : {0} / {1} / {2} / {3}", new object[] { firstAccept, requesterCharNo, partyFrame, infraIndex });
			}
		}

		public CQ_Accept(bool firstAccept, ulong requesterCharNo, uint partyFrame, ushort infraIndex)
		{
			this.firstAccept = firstAccept;
			this.requesterCharNo = requesterCharNo;
			this.partyFrame = partyFrame;
			this.infraIndex = infraIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.CQ_Accept);
			writer.Write(firstAccept);
			writer.Write(requesterCharNo);
			writer.Write(partyFrame);
			writer.Write(infraIndex);
			Static.Entity.Channel.Post(writer);
			// This is set after the post and replaces whatever AwayCallback was installed before.
			Static.Entity.GameServer.AwayCallback = new AwayCallback();
		}

		public static void Send(bool firstAccept, ulong requesterCharNo, uint partyFrame, ushort infraIndex)
		{
			CQ_Accept command = new CQ_Accept(firstAccept, requesterCharNo, partyFrame, infraIndex);
			command.Execute();
		}
	}
}
