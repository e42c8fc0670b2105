/*
 * Requests a cash revive in an expedition. It sends one buffFreezer flag as the packet body,
 * posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 06. 캐시 부활
	public class QA_ReviveCash : ICommand
	{
		private bool buffFreezer     = false;

		public QA_ReviveCash(bool buffFreezer)
		{
			this.buffFreezer = buffFreezer;
		}

		public string Description { get { return string.Format("Expedition.QA_ReviveCash : {0}", buffFreezer); } }

		public void Execute()
		{
			// The protocol code is given as a numeric literal here, not taken from the code table.
			Writer writer = new Writer(0x10031004);
			writer.Write(buffFreezer);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool buffFreezer)
		{
			QA_ReviveCash that = new QA_ReviveCash(buffFreezer);
			that.Execute();
		}
	}
}
