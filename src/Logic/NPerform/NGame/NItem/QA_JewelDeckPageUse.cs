/*
 * Sends one page byte under the QA_JewelDeckPageUse code, built and posted in one call by Send.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_JewelDeckPageUse : ICommand
	{
		private byte page;

		public QA_JewelDeckPageUse(byte page)
		{
			this.page = page;
		}

		public string Description { get { return string.Format("Item.QA_JewelDeckPageUse : {0}", page); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_JewelDeckPageUse);
			writer.Write(page);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte page)
		{
			QA_JewelDeckPageUse that = new QA_JewelDeckPageUse(page);
			that.Execute();
		}
	}
}
