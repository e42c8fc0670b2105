/*
 * Handles the reply to selecting a jewel deck page. It makes the read page number the active page,
 * notifies the battler of the change, and raises the page event with that same number.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_JewelDeckPageUse : IPacket
	{
		/*
		 * 보석덱 사용 페이지 변경
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_JewelDeckPageUse;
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
				byte pageNo;			bsuccess = reader.Read( out pageNo );		Trace.Assert( success == bsuccess );
				Logic.Static.Entity.User.JewelDeck.SetActivePage( pageNo );
				Logic.Static.Entity.User.Property.Battler.OnChanged( );
				Logic.NEvent.Static.GameItem.OnJewelUsepageUpdate( pageNo );
			}
		}
	}

}
