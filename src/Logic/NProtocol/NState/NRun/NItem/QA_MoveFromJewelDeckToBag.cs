/*
 * Handles the jewel detach reply. A failure raises the detach-fail event. A success reads the page
 * and slot numbers, asserts that the deck has that page and slot, and raises the detach event with
 * both numbers. No deck state is changed here.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_MoveFromJewelDeckToBag : IPacket
	{
		/*
		 * 보석 장착 해제
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_MoveFromJewelDeckToBag;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnJewelDetachFail( );
					return;
				}


				bool bsuccess;
				byte pageNo;				bsuccess = reader.Read( out pageNo );		Trace.Assert( success == bsuccess );
				byte slotNo;				bsuccess = reader.Read( out slotNo );		Trace.Assert( success == bsuccess );
				// The page and slot lookups only feed the assertions below.
				var page = default( Logic.NFeature.NProperty.JewelDeck.Page );
				Logic.Static.Entity.User.JewelDeck.PageTree.TryGetValue( pageNo, out page );
				Trace.Assert( null != page );
				var slot = default( Logic.NFeature.NProperty.JewelDeck.Slot );
				page.slotTree.TryGetValue( slotNo, out slot );
				Trace.Assert( null != slot );

				Logic.NEvent.Static.GameItem.OnJewelDetach( pageNo, slotNo );
			}
		}
	}
}
