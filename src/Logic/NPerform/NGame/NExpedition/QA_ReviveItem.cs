/*
 * Requests a revive that uses an item. It sends two flags, buffFreezer and useHyper, onto a packet
 * posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 09. 부활아이템
	public class QA_ReviveItem : ICommand
	{
		private bool buffFreezer = false;
		private bool useHyper    = false;

		public QA_ReviveItem(bool buffFreezer, bool useHyper)
		{
			this.buffFreezer = buffFreezer;
			this.useHyper    = useHyper;
		}

		public string Description { get { return string.Format("Expedition.QA_ReviveItem : {0} / {1}", buffFreezer, useHyper); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_ReviveItem);
			// buffFreezer goes first and useHyper second; the two bools are told apart only by
			// this position.
			writer.Write(buffFreezer);
			writer.Write(useHyper);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool buffFreezer, bool useHyper)
		{
			QA_ReviveItem that = new QA_ReviveItem(buffFreezer, useHyper);
			that.Execute();
		}
	}
}
