/*
 * Posts a Quest CN_DisableAutoHunt notification with no payload; Send builds a stateless instance
 * and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class CN_DisableAutoHunt : ICommand
	{
		public string Description
		{
			get
			{
				return string.Format("Quest.CN_DisableAutoHunt : ");
			}
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.CN_DisableAutoHunt);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			CN_DisableAutoHunt command = new CN_DisableAutoHunt();
			command.Execute();
		}
	}
}
