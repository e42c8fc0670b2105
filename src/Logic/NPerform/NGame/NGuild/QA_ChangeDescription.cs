/*
 * Changes the guild's introduction text. Send asserts the length against the configured maximum,
 * then Execute writes the string onto a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using Logic.NTable.NFlyweight.NGuild;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 15.길드소개변경
	public class QA_ChangeDescription : ICommand
	{
		private string description = "";

		public QA_ChangeDescription(string description)
		{
			this.description = description;
		}

		public string Description { get { return string.Format("Guild.QA_ChangeDescription : {0}", description); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeDescription);
			writer.Write(description);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(string description)
		{
			// Length counts UTF-16 code units, and a null description throws at this point before
			// anything is sent.
			Swift.Infra.Trace.Assert(description.Length <= Condition.Static.Instance.Condition.MaxGuildDescriptionLength.Value);
			QA_ChangeDescription that = new QA_ChangeDescription(description);
			that.Execute();
		}
	}
}
