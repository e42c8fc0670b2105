/*
 * Sends the Item.QA_UseTicket request with a single 64-bit item number over Static.Entity.Channel;
 * Send creates the command and runs Execute in one call.
 */
using Logic.NEvent;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseTicket : ICommand
	{
		private ulong itemNo;

		public QA_UseTicket(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.QA_UseTicket : {0} ", this.itemNo);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseTicket);
			writer.Write(this.itemNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_UseTicket self = new QA_UseTicket(itemNo);
			self.Execute();
		}
	}
}
