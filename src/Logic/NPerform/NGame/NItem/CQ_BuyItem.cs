/*
 * Posts a buy request on the shared channel with a shop index and two item fields, and Send
 * creates the command and runs Execute immediately.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_BuyItem : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_BuyItem : {0} / {1} / {2}", shopIndex, itemOffset, itemIndex); } }
		
		private int	shopIndex;
		private ushort	itemOffset;
		private ushort	itemIndex;

		public CQ_BuyItem( int shopIndex, ushort itemOffset, ushort itemIndex )
		{

			this.shopIndex		= shopIndex;
			this.itemOffset		= itemOffset;
			this.itemIndex		= itemIndex;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_BuyItem);

			// The packet order is shopIndex (int), then itemOffset and itemIndex (both ushort),
			// the same order the constructor takes them in.
			writer.Write( shopIndex );
			writer.Write( itemOffset );
			writer.Write( itemIndex );

			Static.Entity.Channel.Post(writer);
		}   

		public static void Send( int shopIndex, ushort itemOffset, ushort itemIndex )
		{
			CQ_BuyItem cmd = new CQ_BuyItem(shopIndex, itemOffset, itemIndex );
			cmd.Execute();
		}
	}
}
