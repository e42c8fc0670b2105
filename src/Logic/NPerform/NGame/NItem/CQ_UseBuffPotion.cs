/*
 * Posts a buff potion use request that carries only the item's 64-bit handle. Send builds the
 * command and runs Execute immediately.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UseBuffPotion : ICommand
	{
		/// <summary>
		/// This is the handle of the potion item, written unchanged as a ulong; nothing checks it
		/// before it is sent.
		/// </summary>
		private ulong itemHandle;

		public CQ_UseBuffPotion(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UseBuffPotion : {0} ", this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_UseBuffPotion);
			writer.Write<ulong>(this.itemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle)
		{
			CQ_UseBuffPotion command = new CQ_UseBuffPotion(itemHandle);
			command.Execute();
		}
	}
}
