/*
 * Posts a request to apply a potential stamp to an item. Execute writes the target item's handle,
 * then the stamp's handle, and posts the packet; Send builds and runs it in one step.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_PotentialStamp : ICommand
	{
		private ulong itemHandle;

		private ulong stampItemHandle;

		public QA_PotentialStamp(ulong itemHandle, ulong stampItemHandle)
		{
			this.itemHandle = itemHandle;
			this.stampItemHandle = stampItemHandle;
		}

		public string Description
		{
			get
			{
				// The literal 1 is fixed text, and the stamp handle is not part of the
				// description.
				return string.Format("{0} : {1}/{2}", "Item.QA_PotentialStamp", 1, this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_PotentialStamp);
			// The target handle always precedes the stamp handle on the wire.
			writer.Write<ulong>(this.itemHandle);
			writer.Write<ulong>(this.stampItemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, ulong stampItemHandle)
		{
			QA_PotentialStamp command = new QA_PotentialStamp(itemHandle, stampItemHandle);
			command.Execute();
		}
	}
}
