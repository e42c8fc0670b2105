/*
 * Posts a payload-free expedition time-limit refresh packet, and does nothing when no channel
 * exists.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 03. 응답. 시간 갱신
	public class CN_TimeLimitRefresh : ICommand
	{
		public CN_TimeLimitRefresh()
		{
		}

		public string Description { get { return string.Format("Expedition.CN_TimeLimitRefresh : "); } }

		public void Execute()
		{
			// With no channel, Execute returns before building a packet, so a call at that point
			// is a silent no-op and not a null dereference.
			if (Static.Entity.Channel == null)
				return;

			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.CN_TimeLimitRefresh);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			CN_TimeLimitRefresh that = new CN_TimeLimitRefresh();
			that.Execute();
		}
	}
}
