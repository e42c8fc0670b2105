/*
 * Posts a request to apply a potential scroll to an item. Execute writes the target item's handle,
 * then the scroll's handle, and posts the packet; Send builds and executes the command together.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_PotentialScroll : ICommand
	{
		private ulong itemHandle;

		private ulong scrollItemHandle;

		public QA_PotentialScroll(ulong itemHandle, ulong scrollItemHandle)
		{
			this.itemHandle = itemHandle;
			this.scrollItemHandle = scrollItemHandle;
		}

		public string Description
		{
			get
			{
				// The literal 1 is fixed text, and the scroll handle is not part of the
				// description.
				return string.Format("{0} : {1}/{2}", "Item.QA_PotentialScroll", 1, this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_PotentialScroll);
			// The write order is the order on the wire, with the target item first and the scroll
			// second.
			writer.Write<ulong>(this.itemHandle);
			writer.Write<ulong>(this.scrollItemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, ulong scrollItemHandle)
		{
			QA_PotentialScroll command = new QA_PotentialScroll(itemHandle, scrollItemHandle);
			command.Execute();
		}
	}
}
