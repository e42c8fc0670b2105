/*
 * Sends one item number under the QA_OpenBoxPackage code; Execute writes it and posts it on the
 * channel, and Send builds and runs the command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_OpenBoxPackage : ICommand
	{
		private ulong itemNo;

		public QA_OpenBoxPackage(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_OpenBoxPackage : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_OpenBoxPackage);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_OpenBoxPackage that = new QA_OpenBoxPackage(itemNo);
			that.Execute();
		}
	}
}
