/*
 * Requests moving a count of an item from storage back to the bag, the mirror of
 * CQ_MoveFromBagToStorage with the same payload layout.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;
	using NFeature;
	using Logic.NTable.NFlyweight.NItem;
	using Item = Logic.NFeature.Item;

	public class CQ_MoveFromStorageToBag : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_MoveFromStorageToBag // itemNo :{0} + / count : {1}", item.Base.ItemNo, count); } }

		private Item	item;
		private int		count;
		

		/// <summary>
		/// The Item reference is stored rather than its number, so ItemNo is read only later, when
		/// Execute or Description runs.
		/// </summary>
		public CQ_MoveFromStorageToBag( Item item, int count )
		{
			this.item = item;
			this.count = count;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_MoveFromStorageToBag);

			// item.Base.ItemNo is written first, then the int count, and a null item throws when
			// item.Base is read.
			writer.Write( item.Base.ItemNo );
			writer.Write( count );

			Static.Entity.Channel.Post(writer);
		}

		public static void Send( Item item, int count )
		{
			CQ_MoveFromStorageToBag cmd = new CQ_MoveFromStorageToBag(item, count);
			cmd.Execute();
		}
	}
}
