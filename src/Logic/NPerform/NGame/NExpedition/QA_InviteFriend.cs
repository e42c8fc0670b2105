/*
 * Invites a friend to an expedition. Send wraps the character number and name in a command, and
 * Execute writes both onto a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 06. 친구 초대
	public class QA_InviteFriend : ICommand
	{
		private ulong charNo         = 0;
		private string charName      = "";

		public QA_InviteFriend(ulong charNo, string charName)
		{
			this.charNo = charNo;
			this.charName = charName;
		}

		public string Description
		{
			// The log text carries no argument values.
			get { return string.Format("Expedition.QA_InviteFriend : "); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_InviteFriend);
			// The number is written before the name; the packet layout follows this order.
			writer.Write(charNo);
			writer.Write(charName);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo, string charName)
		{
			QA_InviteFriend that = new QA_InviteFriend(charNo, charName);
			that.Execute();
		}
	}
}
