/*
 * Posts a drop request for one item, identified by its ulong handle. Send builds the command and
 * executes it straight away.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_DropItem : ICommand
	{
		private ulong itemHandle;

		public QA_DropItem(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("{0} : {1}", "Item.QA_DropItem", this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_DropItem);
			// The packet is only the drop code and the handle; no quantity is sent.
			writer.Write<ulong>(this.itemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle)
		{
			QA_DropItem command = new QA_DropItem(itemHandle);
			command.Execute();
		}
	}
}
