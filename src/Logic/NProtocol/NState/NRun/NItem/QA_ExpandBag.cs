/*
 * Handles the bag expansion reply. It switches the bag to the flyweight found by the read table
 * index and sets the new capacity, then raises an event with the old flyweight, the new flyweight
 * and the capacity.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_ExpandBag : IPacket
	{
		/*
		 * 보관함 확장 응답 
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_ExpandBag;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					return;
				}

				bool bsuccess;
				ushort bagFlyweightNo;		bsuccess = reader.Read( out bagFlyweightNo );
				int capacity;				bsuccess = reader.Read( out capacity );				Trace.Assert( success == bsuccess );
				// The old flyweight is captured before SetFlyweight replaces it, so listeners can
				// compare the bag before and after.
				var prevFlyweight = Logic.Static.Entity.User.Bag.Flyweight;
				var currFlyweight = Logic.NTable.NFlyweight.NBag.Bag.Static.Instance.Container.SearchIndex( bagFlyweightNo );
				Trace.Assert( null != currFlyweight );
				Logic.Static.Entity.User.Bag.SetFlyweight( currFlyweight );
				Logic.Static.Entity.User.Bag.Size = capacity;

				Logic.NEvent.Static.GameItem.OnExpandBag( prevFlyweight, currFlyweight, capacity );
			}
		}
	}
}
