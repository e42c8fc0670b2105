/*
 * Posts a Party QA_PartyExpType packet whose only payload is a bool. Send constructs the command
 * and executes it immediately, and Description leaves the value out.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	internal class QA_PartyExpType
	{
		private bool ExpType;

		public string Description
		{
			get
			{
				return string.Format("Party.QA_PartyExpType");
			}
		}

		public QA_PartyExpType(bool expType)
		{
			ExpType = expType;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.QA_PartyExpType);
			writer.Write(ExpType);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool expType)
		{
			QA_PartyExpType command = new QA_PartyExpType(expType);
			command.Execute();
		}
	}
}
