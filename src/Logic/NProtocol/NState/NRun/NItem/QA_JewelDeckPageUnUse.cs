/*
 * Handles the reply to switching off the active jewel deck page. It clears the active page, tells
 * the battler that stats changed, and raises the page event with -1, which stands for no active
 * page.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_JewelDeckPageUnUse : IPacket
	{
		/*
		 * 보석덱 페이지 미적용 응답 
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_JewelDeckPageUnUse;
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
				byte pageNo;				bsuccess = reader.Read( out pageNo );		Trace.Assert( success == bsuccess );
				Logic.Static.Entity.User.JewelDeck.ClearActivePage( );
				Logic.Static.Entity.User.Property.Battler.OnChanged( );
				Logic.NEvent.Static.GameItem.OnJewelUsepageUpdate( -1 );
			}
		}
	}
}
