/*
 * Expels a member from the guild. It sends only that member's character number on a packet posted
 * on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 04. 추방
	public class QA_Kick : ICommand
	{
		private ulong charNo = 0;

		public QA_Kick(ulong charNo)
		{
			this.charNo = charNo;
		}

		public string Description { get { return string.Format("Guild.QA_Kick : {0}", charNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_Kick);
			// The character number is the only payload.
			writer.Write(charNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo)
		{
			QA_Kick that = new QA_Kick(charNo);
			that.Execute();
		}
	}
}
