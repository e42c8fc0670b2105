/*
 * Requests the guild's list of members waiting to join. The packet carries only its protocol code;
 * Send builds the command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 19.가입대기자목록
	public class CN_JoinList : ICommand
	{
		public CN_JoinList()
		{
		}

		public string Description { get { return string.Format("Guild.CN_JoinList"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.CN_JoinList);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			CN_JoinList that = new CN_JoinList();
			that.Execute();
		}
	}
}
