/*
 * Rejects a guild join application. It sends the applicant's character number and name, in that
 * order, on a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 24.가입신청거부
	public class QA_DeleteJoin : ICommand
	{
		private ulong charNo    = 0;
		private string charName = "";

		public QA_DeleteJoin(ulong charNo, string charName)
		{
			this.charNo   = charNo;
			this.charName = charName;
		}

		public string Description { get { return string.Format("Guild.QA_DeleteJoin : {0} / {1}", charNo, charName); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_DeleteJoin);
			// The ulong number goes before the name string.
			writer.Write(charNo);
			writer.Write(charName);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo, string charName)
		{
			QA_DeleteJoin that = new QA_DeleteJoin(charNo, charName);
			that.Execute();
		}
	}
}
