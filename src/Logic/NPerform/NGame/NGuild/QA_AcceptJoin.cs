/*
 * Approves a guild join request. It sends the character number and name of the applicant on a
 * packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 16.가입승인
	public class QA_AcceptJoin : ICommand
	{
		private ulong charNo    = 0;
		private string charName = "";

		public QA_AcceptJoin(ulong charNo, string charName)
		{
			this.charNo   = charNo;
			this.charName = charName;
		}

		public string Description { get { return string.Format("Guild.QA_AcceptJoin : {0} / {1}", charNo, charName); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_AcceptJoin);
			// The number is written before the name string.
			writer.Write(charNo);
			writer.Write(charName);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo, string charName)
		{
			QA_AcceptJoin that = new QA_AcceptJoin(charNo, charName);
			that.Execute();
		}
	}
}
