/*
 * Sends a character number and a new name under the QA_ChangeCharacterName code; Execute writes
 * the long first and then the string before posting.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NJoin
{
	public class QA_ChangeCharacterName : ICommand
	{
		private long charNo;
		private string charName;

		public QA_ChangeCharacterName(long charNo, string charName)
		{
			this.charNo = charNo;
			this.charName = charName;
		}

		public string Description { get { return string.Format("Join.QA_ChangeCharacterName : {0} / {1}", charNo, charName); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Join.QA_ChangeCharacterName);
			writer.Write(charNo);
			writer.Write(charName);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(long charNo, string charName)
		{
			QA_ChangeCharacterName that = new QA_ChangeCharacterName(charNo, charName);
			that.Execute();
		}
	}
}
