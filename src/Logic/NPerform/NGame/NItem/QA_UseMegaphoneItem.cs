/*
 * Sends a megaphone message with the item used and a linked item number under the
 * QA_UseMegaphoneItem code.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseMegaphoneItem : ICommand
	{
		private string message;
		private ulong itemNo;
		private ulong linkItemNo;

		public QA_UseMegaphoneItem(string message, ulong itemNo, ulong linkItemNo)
		{
			this.message = message;
			this.itemNo = itemNo;
			this.linkItemNo = linkItemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseMegaphoneItem : {0} / {1} / {2}", message, itemNo, linkItemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseMegaphoneItem);
			// Unlike most commands here, the string goes first, ahead of the two ulongs itemNo and
			// linkItemNo, in that order.
			writer.Write(message);
			writer.Write(itemNo);
			writer.Write(linkItemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(string message, ulong itemNo, ulong linkItemNo)
		{
			QA_UseMegaphoneItem that = new QA_UseMegaphoneItem(message, itemNo, linkItemNo);
			that.Execute();
		}
	}
}
