/*
 * Posts a Party QA_AutomaticRecruit packet carrying one bool, and Send constructs and executes the
 * command immediately. The class is not declared as an ICommand, so it is called directly through
 * Send or Execute.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	internal class QA_AutomaticRecruit
	{
		private bool automaticRecruitState;

		public string Description
		{
			get
			{
				return string.Format("Party.QA_AutomaticRecruit : {0}", automaticRecruitState);
			}
		}

		public QA_AutomaticRecruit(bool automaticRecruitState)
		{
			this.automaticRecruitState = automaticRecruitState;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.QA_AutomaticRecruit);
			// The flag is the whole payload.
			writer.Write(automaticRecruitState);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool automaticRecruitState)
		{
			QA_AutomaticRecruit command = new QA_AutomaticRecruit(automaticRecruitState);
			command.Execute();
		}
	}
}
