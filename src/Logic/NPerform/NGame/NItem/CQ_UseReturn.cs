/*
 * Posts a use request for a return item, carrying the item's ulong handle. Send builds the command
 * and runs Execute at once.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UseReturn : ICommand
	{
		private ulong itemHandle;

		public CQ_UseReturn(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UseReturn : {0}", this.itemHandle);
			}
		}

		public void Execute()
		{
			// Each call to Execute posts a new packet, so calling it twice sends two identical
			// requests.
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_UseReturn);
			writer.Write<ulong>(this.itemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle)
		{
			CQ_UseReturn command = new CQ_UseReturn(itemHandle);
			command.Execute();
		}
	}
}
