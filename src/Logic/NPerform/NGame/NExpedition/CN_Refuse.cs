/*
 * Sends a refusal of an expedition invitation. Send wraps the infra index and expedition number in
 * a command. Execute writes both onto a packet and posts it on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 01. 응답. 초대 거절
	public class CN_Refuse : ICommand
	{
		private ushort infraIndex = 0;
		private long expeditionNo = 0;

		public CN_Refuse(ushort infraIndex, long expeditionNo)
		{
			this.infraIndex   = infraIndex;
			this.expeditionNo = expeditionNo;
		}

		public string Description { get { return string.Format("Expedition.CN_Refuse : {0} / {1}", infraIndex, expeditionNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.CN_Refuse);
			// The ushort index goes before the long expedition number; this order is the packet
			// layout.
			writer.Write(infraIndex);
			writer.Write(expeditionNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort infraIndex, long expeditionNo)
		{
			CN_Refuse that = new CN_Refuse(infraIndex, expeditionNo);
			that.Execute();
		}
	}
}
