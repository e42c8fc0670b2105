/*
 * Posts a bare QA_RingEventUpgrade packet with no payload. Send creates a throwaway command and
 * executes it, and the class keeps no state.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
	internal class QA_RingEventUpgrade : ICommand
	{
		public string Description
		{
			get
			{
				return string.Format("NOperate.QA_RingEventUpgrade");
			}
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_RingEventUpgrade);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_RingEventUpgrade command = new QA_RingEventUpgrade();
			command.Execute();
		}
	}
}
