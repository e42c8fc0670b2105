/*
 * Requests moving a count of an item from the bag to storage, and the item is identified on the
 * wire only by item.Base.ItemNo.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;
	using NFeature;
	using Logic.NTable.NFlyweight.NItem;
	using Item = Logic.NFeature.Item;

	public class CQ_MoveFromBagToStorage : ICommand
	{
		/// <summary>
		/// Reading Description also dereferences item.Base, so it needs a non-null item just as
		/// Execute does.
		/// </summary>
		public string Description { get { return string.Format("Item.CQ_MoveFromBagToStorage // itemNo :{0} + / count : {1}", item.Base.ItemNo, count); } }

		private Item	item;
		private int		count;
		

		public CQ_MoveFromBagToStorage( Item item, int count )
		{
			this.item = item;
			this.count = count;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_MoveFromBagToStorage);

			// Only ItemNo is taken from the Item object, followed by the int count, and a null
			// item throws here when item.Base is read.
			writer.Write( item.Base.ItemNo );
			writer.Write( count );

			Static.Entity.Channel.Post(writer);
		}

		public static void Send( Item item, int count )
		{
			CQ_MoveFromBagToStorage cmd = new CQ_MoveFromBagToStorage(item, count);
			cmd.Execute();
		}
	}
}
