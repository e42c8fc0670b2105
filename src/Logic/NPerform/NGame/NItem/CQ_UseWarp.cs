/*
 * Posts a use request for a warp item, with the item's ulong handle as its only field. Send
 * constructs and executes the command in one step.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UseWarp : ICommand
	{
		private ulong itemHandle;

		public CQ_UseWarp(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UseWarp : {0} ", this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_UseWarp);
			// The handle is the sole payload, written as one ulong after the Item.CQ_UseWarp code.
			writer.Write<ulong>(this.itemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle)
		{
			CQ_UseWarp command = new CQ_UseWarp(itemHandle);
			command.Execute();
		}
	}
}
