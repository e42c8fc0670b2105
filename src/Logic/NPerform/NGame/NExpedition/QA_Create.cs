/*
 * Requests creation of an expedition for a fly index and a mode type. Send wraps both values in a
 * command, and Execute writes them onto a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand    = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 00. 생성
	public class QA_Create : ICommand
	{
		private int expeditionFlyIndex = 0;
		private int modeType           = 0;

		public QA_Create(int expeditionFlyIndex, int modeType)
		{
			this.expeditionFlyIndex = expeditionFlyIndex;
			this.modeType = modeType;
		}

		public string Description { get { return string.Format("Expedition.QA_Create : {0} / {1}", expeditionFlyIndex, modeType); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_Create);
			// The fly index is written before the mode type; both are ints.
			writer.Write(expeditionFlyIndex);
			writer.Write(modeType);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int expeditionFlyIndex, int modeType)
		{
			QA_Create that = new QA_Create(expeditionFlyIndex, modeType);
			that.Execute();
		}
	}
}
