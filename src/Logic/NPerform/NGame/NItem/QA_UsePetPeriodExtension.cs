/*
 * Sends a target item number and the extension item number under the QA_UsePetPeriodExtension
 * code.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UsePetPeriodExtension : ICommand
	{
		private ulong itemNo;
		private ulong extensionItemNo;

		public QA_UsePetPeriodExtension(ulong itemNo, ulong extensionItemNo)
		{
			this.itemNo = itemNo;
			this.extensionItemNo = extensionItemNo;
		}

		public string Description { get { return string.Format("Item.QA_UsePetPeriodExtension : {0} / {1}", itemNo, extensionItemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UsePetPeriodExtension);
			// Both values are ulong, so itemNo must stay first and extensionItemNo second for the
			// two to keep their roles.
			writer.Write(itemNo);
			writer.Write(extensionItemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo, ulong extensionItemNo)
		{
			QA_UsePetPeriodExtension that = new QA_UsePetPeriodExtension(itemNo, extensionItemNo);
			that.Execute();
		}
	}
}
