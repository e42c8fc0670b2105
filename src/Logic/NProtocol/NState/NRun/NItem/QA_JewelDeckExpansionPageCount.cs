/*
 * Handles the jewel deck page expansion reply. On success it passes the read count to the deck's
 * ExpandPageCount and raises the page-count event; a failure does nothing.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_JewelDeckExpansionPageCount : IPacket
	{
		/*
		 * 보석 덱 페이지수 변경
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_JewelDeckExpansionPageCount;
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
				int expandCount;				bsuccess = reader.Read( out expandCount );		Trace.Assert( success == bsuccess );
				Logic.Static.Entity.User.JewelDeck.ExpandPageCount( expandCount );
				Logic.NEvent.Static.GameItem.OnUpdateJewelDeckPageCount( );
			}
		}
	}

}
