/*
 * Requests creation of a guild with a name. Send first asserts the name length against the
 * configured maximum, then Execute posts the name on the shared channel.
 */
using Swift.Infra.Network.Packet;
using Logic.NTable.NFlyweight.NGuild;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 01. 생성
	public class QA_Create : ICommand
	{
		private string guildName = "";

		public QA_Create(string guildName)
		{
			this.guildName = guildName;
		}

		public string Description { get { return string.Format("Guild.QA_Create : {0}", guildName); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
			writer.Write(guildName);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(string guildName)
		{
			// A null name throws here on Length before anything is sent; the limit is read from
			// the condition table at each call.
			Swift.Infra.Trace.Assert(guildName.Length <= Condition.Static.Instance.Condition.MaxGuildNameLength.Value);
			QA_Create that = new QA_Create(guildName);
			that.Execute();
		}
	}
}
