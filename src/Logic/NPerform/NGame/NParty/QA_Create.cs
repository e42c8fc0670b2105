/*
 * Asks for a new party with two flags, automatic recruit and party experience, posted in that
 * order in a Party QA_Create packet. Send builds and executes the command at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	internal class QA_Create
	{
		private bool bAutomaticRecruit;

		private bool bPartyExp;

		public string Description
		{
			get
			{
				// Description includes neither flag, so trace output does not show them.
				return string.Format("NParty.QA_Create");
			}
		}

		public QA_Create(bool AutomaticRecruit, bool PartyExp)
		{
			bAutomaticRecruit = AutomaticRecruit;
			bPartyExp = PartyExp;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.QA_Create);
			writer.Write(bAutomaticRecruit);
			writer.Write(bPartyExp);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool AutomaticRecruit, bool PartyExp)
		{
			QA_Create command = new QA_Create(AutomaticRecruit, PartyExp);
			command.Execute();
		}
	}
}
