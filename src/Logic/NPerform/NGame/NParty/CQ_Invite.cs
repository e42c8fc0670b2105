/*
 * Posts a Party CQ_Invite packet that names the character to invite by both number and name. Send
 * constructs the command and runs Execute at once, and Description logs both values.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	public class CQ_Invite : ICommand
	{
		private ulong accepterCharNo;

		private string accepterCharName;

		public string Description
		{
			get
			{
				return string.Format("Party.CQ_Invite : {0} / {1}", accepterCharNo, accepterCharName);
			}
		}

		public CQ_Invite(ulong accepterCharNo, string accepterCharName)
		{
			this.accepterCharNo = accepterCharNo;
			this.accepterCharName = accepterCharName;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.CQ_Invite);
			// The number is written before the name, and the packet layout follows this order.
			writer.Write(accepterCharNo);
			writer.Write(accepterCharName);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong accepterCharNo, string accepterCharName)
		{
			CQ_Invite command = new CQ_Invite(accepterCharNo, accepterCharName);
			command.Execute();
		}
	}
}
