/*
 * Sends one page byte under the QA_JewelDeckPageUnUse code; Execute posts it on
 * Logic.Static.Entity.Channel, and Send builds and runs the command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_JewelDeckPageUnUse : ICommand
	{
		private byte page;

		public QA_JewelDeckPageUnUse(byte page)
		{
			this.page = page;
		}

		public string Description { get { return string.Format("Item.QA_JewelDeckPageUnUse : {0}", page); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_JewelDeckPageUnUse);
			writer.Write(page);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte page)
		{
			QA_JewelDeckPageUnUse that = new QA_JewelDeckPageUnUse(page);
			that.Execute();
		}
	}
}
