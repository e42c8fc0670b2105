/*
 * Reports a play-rest flag for the local player in a Party QA_UserState packet, and Send builds
 * and executes the command at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	internal class QA_UserState
	{
		private bool PlayRest;

		private ulong charNo;

		public string Description
		{
			get
			{
				return string.Format("Party.QA_UserState");
			}
		}

		public QA_UserState(bool playRest)
		{
			PlayRest = playRest;
			// The number is read when the command is constructed, not when Execute runs, so the
			// packet carries the player's number as of construction.
			charNo = Static.Entity.User.Property.Player.CharNo;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.QA_UserState);
			writer.Write(charNo);
			writer.Write(PlayRest);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool playRest)
		{
			QA_UserState command = new QA_UserState(playRest);
			command.Execute();
		}
	}
}
