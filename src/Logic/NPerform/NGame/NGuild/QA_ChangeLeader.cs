/*
 * Hands guild leadership to another character. It sends only that character's number on a packet
 * posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 18.길드장 변경
	public class QA_ChangeLeader : ICommand
	{
		private ulong charNo = 0;

		public QA_ChangeLeader(ulong charNo)
		{
			this.charNo = charNo;
		}

		public string Description { get { return string.Format("Guild.QA_ChangeLeader : {0}", charNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeLeader);
			// The target character number is the only payload.
			writer.Write(charNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo)
		{
			QA_ChangeLeader that = new QA_ChangeLeader(charNo);
			that.Execute();
		}
	}
}
