/*
 * Posts the QA_PartyJoinPossibleUserList world packet, which has no fields.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class QA_PartyJoinPossibleUserList : ICommand
	{
		public QA_PartyJoinPossibleUserList()
		{
		}

		public string Description
		{
			get { return string.Format("World.QA_PartyJoinPossibleUserList"); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.QA_PartyJoinPossibleUserList);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			Logic.NFeature.FieldUser fieldUser = Static.Entity.FieldUser;
			// Send clears FieldUser.LoadSuccess before posting, so anything reading it sees false
			// until it is set again. Calling Execute directly leaves the flag untouched.
			fieldUser.LoadSuccess = false;

			QA_PartyJoinPossibleUserList command = new QA_PartyJoinPossibleUserList();
			command.Execute();
		}
	}
}
