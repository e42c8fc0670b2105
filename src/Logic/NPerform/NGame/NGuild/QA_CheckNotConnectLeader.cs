/*
 * Asks for a check on a guild leader who has not connected. The packet carries only its protocol
 * code; Send builds the command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 50.미접속 길드장 체크
	public class QA_CheckNotConnectLeader : ICommand
	{
		public QA_CheckNotConnectLeader()
		{
		}

		public string Description { get { return string.Format("Guild.QA_GuildMenuOpen "); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_CheckNotConnectLeader);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_CheckNotConnectLeader that = new QA_CheckNotConnectLeader();
			that.Execute();
		}
	}
}
