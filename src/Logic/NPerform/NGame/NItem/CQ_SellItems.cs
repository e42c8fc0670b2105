/*
 * Sells several items in one request: the caller fills a SellItems list of handle and count pairs,
 * and Execute writes a ushort count followed by each pair in list order.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;
	using System.Collections.Generic;

	public class CQ_SellItems : ICommand
	{
		public class SellItems
		{
			public class Pair
			{
				public ulong	itemHandle;
				public int		stackCount;
			}

			public List<Pair> PairList = new List<Pair>();
		}

		/// <summary>
		/// For two pairs the text reads "Item.CQ_SellItems :  / 2 / [h1 / s1] [h2 / s2] ", with a
		/// trailing space after the last pair.
		/// </summary>
		public string Description { get { 
			string description = "Item.CQ_SellItems :  / ";
			int cnt = sellItems.PairList.Count;
			description += cnt + " / ";
			foreach( SellItems.Pair item in sellItems.PairList )
				description += "[" + item.itemHandle + " / " + item.stackCount + "] ";
			return description;
		} }
		
		private SellItems	sellItems;

		public CQ_SellItems( SellItems sellItems )
		{
			this.sellItems = sellItems;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_SellItems);

			// The cast keeps only the low 16 bits, so the list must hold at most 65535 pairs for
			// the count to match the pairs written, and an empty list sends a count of 0 with no
			// pairs.
			ushort count = (ushort)sellItems.PairList.Count;
			writer.Write( count );
			foreach( SellItems.Pair pair in sellItems.PairList )
			{
				writer.Write( pair.itemHandle );
				// stackCount is written as an int after each ulong handle, so every pair adds the
				// same fixed layout.
				writer.Write( pair.stackCount );
			}

			Static.Entity.Channel.Post(writer);
		}   

		public static void Send( SellItems sellItems )
		{
			CQ_SellItems cmd = new CQ_SellItems( sellItems );
			cmd.Execute();
		}
	} 
}
