/*
 * Sends the automatic-join flag in a Party QA_AutomaticJoin packet, and Send builds the command
 * and runs Execute immediately. The class does not implement ICommand, so it is used only by
 * calling Send or Execute directly.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	internal class QA_AutomaticJoin
	{
		private bool automaticJoinState;

		public string Description
		{
			get
			{
				return string.Format("Party.QA_AutomaticJoin : {0}", automaticJoinState);
			}
		}

		public QA_AutomaticJoin(bool automaticJoinState)
		{
			this.automaticJoinState = automaticJoinState;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.QA_AutomaticJoin);
			writer.Write(automaticJoinState);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool automaticJoinState)
		{
			QA_AutomaticJoin command = new QA_AutomaticJoin(automaticJoinState);
			command.Execute();
		}
	}
}
