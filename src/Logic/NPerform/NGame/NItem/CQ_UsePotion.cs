/*
 * Posts a potion use request whose only payload is the item handle. Send is a one-call shortcut
 * that builds the command and executes it.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UsePotion : ICommand
	{
		private ulong itemHandle;

		public CQ_UsePotion(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UsePotion : {0} ", this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_UsePotion);
			// The handle is written exactly as given; nothing here checks that it refers to a
			// potion.
			writer.Write<ulong>(this.itemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle)
		{
			CQ_UsePotion command = new CQ_UsePotion(itemHandle);
			command.Execute();
		}
	}
}
